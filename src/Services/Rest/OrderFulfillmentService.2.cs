/*
 * Runs the post-shipment workflow for marketplace orders. It takes either today's shipped orders
 * or one order looked up by id, leaving out the external channel. Tracking data goes to
 * BackMarket, eBay or Kaufland according to each order's channel. Each order then gets one
 * LexOffice invoice per tax group, and the PDF is downloaded to a single desktop file, mailed to
 * the customer and, for Kaufland, uploaded to the marketplace. Failures go into a shared error
 * list through LogError instead of being thrown, and that list decides which address the closing
 * admin mail is sent to.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.BackMarket;
using EigenbelegToolAlpha.APIHandler.Kaufland.Models;
using EigenbelegToolAlpha.APIHandler.LexOffice;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.LexOffice;
using EigenbelegToolAlpha.Objects.LexOffice.Responses;
using EigenbelegToolAlpha.Properties;
using EigenbelegToolAlpha.Services.Mail;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Address = EigenbelegToolAlpha.Objects.Address;

namespace EigenbelegToolAlpha.Services.Rest
{
    /// <summary>
    /// Every per-order step catches its own exceptions and reports them through LogError, so one
    /// failing order does not stop the others in the same batch.
    /// </summary>
    public class OrderFulfillmentService
    {
        private DBManager dbManager;
        private OrderService orderService;
        private DeviceService deviceService;
        private OrderlineService orderlineService;
        private CustomerService customerService;
        private AddressService addressService;
        BackMarketAPIHandler backMarketAPIHandler;
        KauflandAPIHandler kauflandAPIHandler;
        APIHandler.Ebay.EbayApiHandler ebayApiHandler;
        LexOfficeAPIHandler lexOfficeAPIHandler;
        EmailHelper _mailHelper;
        InventoryService _inventoryService;
        private ModelServices.OrderShipmentService _orderShipmentService;
        /// <summary>
        /// One fixed path that every invoice download overwrites, so each invoice's mail and upload
        /// must finish before the next invoice is rendered.
        /// </summary>
        string tempFilePath;
        /// <summary>
        /// Filled only by LogError and read by SendAdminMail; nothing in this class clears it, so
        /// messages stay for the lifetime of the instance.
        /// </summary>
        List<string> _errorList;

        /// <summary>
        /// All database-backed services share one DBManager instance, so they all work through the
        /// same manager.
        /// </summary>
        public OrderFulfillmentService()
        {
            dbManager = new DBManager();
            _orderShipmentService = new ModelServices.OrderShipmentService(dbManager);
            orderService = new OrderService(dbManager);
            orderlineService = new OrderlineService(dbManager);
            customerService = new CustomerService(dbManager);
            addressService = new AddressService(dbManager);
            deviceService = new DeviceService(dbManager);
            _inventoryService = new InventoryService(dbManager);
            backMarketAPIHandler = new BackMarketAPIHandler(false);
            kauflandAPIHandler = new KauflandAPIHandler();
            ebayApiHandler = new APIHandler.Ebay.EbayApiHandler();
            lexOfficeAPIHandler = new LexOfficeAPIHandler(false);
            _mailHelper = new EmailHelper();
            tempFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Rechnung.pdf");
            _errorList = new List<string>();
        }

        /// <summary>
        /// Marketplace updates for all channels run first and invoicing second, so an order's
        /// tracking is pushed before its invoice is made. SendAdminMail sits after the try/catch,
        /// so the report is sent even when loading or a step fails.
        /// </summary>
        public void UpdateOrdersToday()
        {
            try
            {
                // External orders are dropped here, so none of the channel handlers or invoicing
                // ever see them.
                List<Objects.Order> orders = orderService.GetShippedOrdersToday().Where(o => o.SalesChannel != SalesChannel.external).ToList();

                ProcessBackMarketOrders(orders.Where(o => o.SalesChannel == SalesChannel.backMarket).ToList());
                ProcessEbayOrders(orders.Where(o => o.SalesChannel == SalesChannel.ebay).ToList());
                ProcessKauflandOrders(orders.Where(o => o.SalesChannel == SalesChannel.kaufland).ToList());

                CreateAndSendInvoices(orders);

            }
            catch (Exception ex)
            {
                LogError($"Fehler beim Aktualisieren der Bestellungen: {ex.Message}");
            }
            SendAdminMail();
        }

        /// <summary>
        /// Follows the same path as UpdateOrdersToday for a single order; the two early returns for
        /// a missing or external order leave the method before SendAdminMail, so those cases are
        /// only logged to the console and the list.
        /// </summary>
        public void FulfillSingleOrder(string externalOrderId)
        {
            try
            {
                Order order = orderService.GetOrderByOrderId(externalOrderId);

                if (order == null)
                {
                    LogError($"Bestellung mit OrderId {externalOrderId} nicht gefunden.");
                    return;
                }

                if (order.SalesChannel == SalesChannel.external)
                {
                    LogError($"Order {externalOrderId} gehört zu einem externen Kanal und wird nicht fulfilled.");
                    return;
                }

                // The checks are independent ifs, but an order has one channel, so at most one
                // handler runs.
                if (order.SalesChannel == SalesChannel.backMarket)
                {
                    ProcessBackMarketOrders(new List<Order> { order });
                }
                if (order.SalesChannel == SalesChannel.ebay)
                {
                    ProcessEbayOrders(new List<Order> { order });
                }
                if (order.SalesChannel == SalesChannel.kaufland)
                {
                    ProcessKauflandOrders(new List<Order> { order });
                }

                CreateAndSendInvoices(new List<Order> { order });

            }
            catch (Exception ex)
            {
                LogError($"Fehler beim Fulfillment der Bestellung {externalOrderId}: {ex.Message}");
            }
            SendAdminMail();
        }

        /// <summary>
        /// Pushes the tracking number and, for single-unit orders, the device IMEI to BackMarket.
        /// The lookups before the try are not covered by the per-order catch, so an exception there
        /// leaves the loop and reaches the caller's handler.
        /// </summary>
        private void ProcessBackMarketOrders(List<Order> orders)
        {
            foreach (var order in orders)
            {
                List<Orderline> orderlines = orderlineService.GetAllOrderlinesByOrderId(order.Id);
                // The IMEI is sent only when the quantities add up to one; two lines of quantity 1
                // give a sum of 2 and an empty string. A device that is not found gives null
                // through the null-conditional access.
                string imei = orderlines.Sum(ol => ol.Quantity) > 1
                                              ? String.Empty
                                              : deviceService.GetDeviceById(orderlines[0].DeviceId)?.IMEI;
                Models.Order.OrderShipment orderShipment = _orderShipmentService.GetOrderShipmentByOrderId(order.Id);

                try
                {
                    backMarketAPIHandler.UpdateOrder(order.OrderId, orderShipment.TrackingNo, imei);
                }
                catch (Exception ex)
                {
                    LogError($"Fehler beim Aktualisieren der BackMarket-Bestellung {order.OrderId}: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Loads the eBay order to get its line items and reports all of them shipped with their
        /// full quantities in one fulfillment, using the current UTC time as the ship date.
        /// </summary>
        private void ProcessEbayOrders(List<Order> orders)
        {
            foreach (var order in orders)
            {
                try
                {
                    var orderShipment = _orderShipmentService.GetOrderShipmentByOrderId(order.Id);
                    var ebayOrder = ebayApiHandler.GetEbayOrder(order.OrderId);
                    var fulfillmentData = new APIHandler.Ebay.EbayShippingFulfillment
                    {
                        LineItems = ebayOrder.LineItems.Select(item => new APIHandler.Ebay.LineItemReference
                        {
                            LineItemId = item.LineItemId,
                            Quantity = item.Quantity
                        }).ToList(),
                        ShippedDate = DateTime.UtcNow,
                        ShippingCarrierCode = GetEbayShippingCarrierCode(orderShipment),
                        TrackingNumber = orderShipment.TrackingNo
                    };
                    ebayApiHandler.CreateShippingFulfilment(order.OrderId, fulfillmentData);
                }
                catch (Exception ex)
                {
                    LogError($"Fehler beim Aktualisieren der eBay-Bestellung {order.OrderId}: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Any shipper other than DEUTSCHE_POST, including an unset one, maps to the DHL Germany
        /// carrier code.
        /// </summary>
        private string GetEbayShippingCarrierCode(Models.Order.OrderShipment shipment)
        {
            return shipment.Shipper == ShippingCompanies.DEUTSCHE_POST
                ? "Deutsche Post (DHL)"
                : "DHL Germany";
        }

        /// <summary>
        /// For each order, fetches one page of Kaufland order units in the need_to_be_sent state
        /// (30 units from offset 0) and marks each unit whose order id matches as sent, with
        /// carrier DHL. Units outside that page are not matched, and the request is repeated for
        /// every order.
        /// </summary>
        private void ProcessKauflandOrders(List<Order> orders)
        {
            foreach (var order in orders)
            {
                Models.Order.OrderShipment orderShipment = _orderShipmentService.GetOrderShipmentByOrderId(order.Id);
                try
                {
                    List<KauflandOrderUnit> kauflandUnitResponse = kauflandAPIHandler.GetOrderUnits("need_to_be_sent", 30, 0);
                    foreach (KauflandOrderUnit kauflandOrderUnit in kauflandUnitResponse)
                    {
                        if (kauflandOrderUnit.IdOrder == order.OrderId)
                        {
                            kauflandAPIHandler.MarkOrderUnitAsSent(kauflandOrderUnit.IdOrderUnit, orderShipment.TrackingNo, "DHL");
                        }
                    }

                }
                catch (Exception ex)
                {
                    LogError($"Fehler beim Aktualisieren der Kaufland-Bestellung {order.OrderId}: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// The status depends only on whether any error was logged; failures go to the
        /// handlingZapier address and successes to the logging address.
        /// </summary>
        private void SendAdminMail()
        {
            bool isError = _errorList.Count > 0;
            string subject = $"{DateTime.Now.ToString()} bg worker: Post-Shipment Fulfillment";
            string status = isError? "Gescheitert" : "Erfolgreich";
            // Prepend adds a lone dash before joining, so errors "a" and "b" give "-", then "- a",
            // then "- b" on separate lines.
            string body = $"Status: {status}\r\n\r\nFehlerliste: {(_errorList.Any() ? string.Join("\r\n- ", _errorList.Prepend("-")) : "Keine weiteren Fehler")}";

            if (isError)
            {
                _mailHelper.SendEmail(MailAddresses.handlingZapier, subject, body);
                return;
            }
            _mailHelper.SendEmail(MailAddresses.logging, subject, body);
        }

        /// <summary>
        /// Filters out external orders again because this method is public and can be called
        /// without the upstream filter. It does not send the admin mail itself.
        /// </summary>
        public void CreateAndSendInvoices(List<Order> orders)
        {
            var ordersWithMarktplatzId = orders.Where(o => o.SalesChannel != SalesChannel.external).ToList();
            foreach (var order in ordersWithMarktplatzId)
            {
                try
                {
                    // The try wraps the whole order, so a failure in the contact step or in any
                    // invoice is logged once and the next order continues.
                    ProcessOrder(order);
                }
                catch (Exception ex)
                {
                    LogError($"Fehler beim Erstellen und Versenden der Rechnung für Bestellung {order.OrderId}: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Creates one LexOffice contact per order and one invoice per non-empty tax group, so an
        /// order gets one or two invoices that share the same contact id.
        /// </summary>
        private void ProcessOrder(Order order)
        {
            Customer customer = customerService.GetCustomerById(order.CustomerId);
            Address address = addressService.GetAddressById(customer.InvoiceAddressId);
            List<Orderline> orderlines = orderlineService.GetAllOrderlinesByOrderId(order.Id);
            var contactResponse = CreateLexOfficeContact(customer, address);

            var taxGroups = GroupOrderlinesByTax(orderlines);

            foreach (var taxGroup in taxGroups)
            {
                CreateAndSendInvoice(order, customer, address, taxGroup.Items, contactResponse.Id);
            }
        }

        /// <summary>
        /// Orderlines with Recommerce inventory or no inventory record at all get 0 % tax and go
        /// into the margin-taxed group; every other line gets 19 % and goes into the normal group.
        /// For example, a refurbished phone plus a new charger gives two groups, margin-taxed
        /// first. Only non-empty groups are returned, so an order without lines gets no invoice.
        /// </summary>
        private List<TaxGroup> GroupOrderlinesByTax(List<Orderline> orderlines)
        {
            TaxGroup differenzBesteuerteGruppe = new TaxGroup(true);
            TaxGroup normalBesteuerteGruppe = new TaxGroup(false);

            foreach (var orderline in orderlines)
            {
                var inventory = _inventoryService.GetInventoryBySKU(orderline.SKU);
                bool isRecommerce = inventory?.Category == InventoryCategory.Recommerce;
                bool isNull = inventory == null;
                int taxPercentage = isRecommerce || isNull ? 0 : 19;

                string description = GetDescriptionForOrderline(orderline, isRecommerce);

                // The price is passed as a gross unit amount, which matches the gross tax type set
                // on the invoice.
                var lineItem = new LineItem
                {
                    Type = "custom",
                    Name = orderline.ProductName,
                    Quantity = orderline.Quantity,
                    UnitName = "Stück",
                    Description = description,
                    UnitPrice = new UnitPrice
                    {
                        Currency = "EUR",
                        GrossAmount = Convert.ToDecimal(orderline.Price),
                        TaxRatePercentage = taxPercentage
                    },
                    DiscountPercentage = 0
                };

                if (isRecommerce || isNull)
                {
                    // Lines with no inventory record pass false as the flag here, even though they
                    // share the 0 % group with Recommerce lines.
                    differenzBesteuerteGruppe.AddItem(lineItem, isRecommerce);
                }
                else
                {
                    normalBesteuerteGruppe.AddItem(lineItem, false);
                }
            }

            var taxGroups = new List<TaxGroup>();
            if (differenzBesteuerteGruppe.Items.Count > 0)
            {
                taxGroups.Add(differenzBesteuerteGruppe);
            }
            if (normalBesteuerteGruppe.Items.Count > 0)
            {
                taxGroups.Add(normalBesteuerteGruppe);
            }

            return taxGroups;
        }

        /// <summary>
        /// Returns an IMEI note only for Recommerce lines with a non-blank IMEI and null in every
        /// other case. A lookup failure is logged rather than thrown, so the invoice is still
        /// created but the admin mail reports a failure.
        /// </summary>
        private string GetDescriptionForOrderline(Orderline orderline, bool isRecommerce)
        {
            if (!isRecommerce) return null;

            try
            {
                Device device = deviceService.GetDeviceById(orderline.DeviceId);
                if (device != null && !string.IsNullOrWhiteSpace(device.IMEI))
                {
                    return $"Seriennummer (IMEI): {device.IMEI}";
                }
            }
            catch (Exception ex)
            {
                LogError($"Fehler beim Abrufen der IMEI für Orderline {orderline.Id}: {ex.Message}");
            }

            return null;
        }

        /// <summary>
        /// Builds the LexOffice invoice for one tax group, creates and renders it, downloads the
        /// PDF and then hands it on for mailing and upload.
        /// </summary>
        private void CreateAndSendInvoice(Order order, Customer customer, Address address, List<LineItem> lexofficeItems, String contactId)
        {
            // Any 0 % line triggers the §25a remark, including lines that were put in that group
            // only because their inventory record was missing.
            bool containsDifferenzbesteuerteWaren = lexofficeItems.Any(li => li.UnitPrice.TaxRatePercentage == 0);

            List<string> invoiceNotes = new List<string>();
            if (containsDifferenzbesteuerteWaren)
            {
                invoiceNotes.Add("Hinweis: Differenzbesteuerte Waren nach §25a UStG");
            }
            invoiceNotes.Add("Vielen Dank für Ihren Einkauf");

            // Voucher and shipping dates both use the order's ship date in ISO format with a UTC
            // offset. A blank address supplement becomes "-", and a house number of 0 is left out,
            // so "Hauptstr" with 0 becomes "Hauptstr" after Trim.
            Invoice lexofficeInvoice = new Invoice
            {
                Archived = false,
                VoucherDate = order.DateShipped.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                Address = new Objects.LexOffice.Address
                {
                    ContactId = contactId,
                    Name = customer.Name,
                    Supplement = String.IsNullOrWhiteSpace(address.AdditionalInfo) ? "-" : address.AdditionalInfo,
                    Street = (address.Street + " " + (address.HouseNumber == 0 ? "" : address.HouseNumber.ToString())).Trim(),
                    City = address.City,
                    Zip = address.ZipCode,
                    CountryCode = address.Country
                },
                LineItems = lexofficeItems,
                TotalPrice = new Objects.LexOffice.TotalPrice
                {
                    Currency = "EUR"
                },
                TaxConditions = new Objects.LexOffice.TaxConditions
                {
                    TaxType = "gross"
                },
                PaymentConditions = new Objects.LexOffice.PaymentConditions
                {
                    PaymentTermLabel = "Rechnungsbetrag bereits beglichen"
                },
                ShippingConditions = new ShippingConditions
                {
                    ShippingDate = order.DateShipped.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    ShippingType = "delivery"
                },
                Title = "Rechnung",
                Introduction = $"Ihre bestellten Positionen stellen wir Ihnen hiermit in Rechnung. Bestellnummer: {order.OrderId}",
                Remark = string.Join("\r\n", invoiceNotes)
            };

            // The rendered document id returned here is the key used to download the PDF; if the
            // download reports false, neither the customer mail nor the marketplace upload happens
            // and an error is logged.
            string why = lexOfficeAPIHandler.RenderInvoiceDocument(lexOfficeAPIHandler.CreateInvoice(lexofficeInvoice).Id);

            if (lexOfficeAPIHandler.DownloadInvoiceFile(why, tempFilePath, "*/*"))
            {
                // The customer mail goes out before the marketplace upload; both read the same
                // temp file, which the next invoice overwrites.
                SendInvoiceEmail(customer, address, tempFilePath);
                HandleSalesChannelInvoiceUpload(order, tempFilePath);
            }
            else
            {
                LogError($"Fehler: Rechnung für Bestellung {order.OrderId} konnte nicht heruntergeladen werden.");
            }
        }

        /// <summary>
        /// Builds the contact from the invoice address's first and last name, not from
        /// customer.Name, and creates a new LexOffice contact on every call.
        /// </summary>
        private ContactResponse CreateLexOfficeContact(Customer customer, Address address)
        {
            Contact contact = new Contact
            {
                Person = new Person
                {
                    FirstName = address.FirstName,
                    LastName = address.LastName
                },
                Roles = new ContactRoles
                {
                    Customer = new CustomerRole()
                }
            };
            var response = lexOfficeAPIHandler.CreateContact(contact);
            return response;
        }

        /// <summary>
        /// Any country code other than exactly "DE" gets the English template and subject. The
        /// placeholders are filled from the customer name and the company master data, and the PDF
        /// is attached.
        /// </summary>
        private void SendInvoiceEmail(Customer customer, Address address, string invoicePath)
        {
            string companyName = UserFileManagement.MasterData.CompanyName;
            Address companyAddress = UserFileManagement.MasterDataAddress;
            string template = address.Country != "DE" ? Resources.template_english : Resources.template_german;
            template = template.Replace("{Name}", customer.Name)
                                            .Replace("{companyName}", companyName)
                                            .Replace("{companyStreet}", companyAddress.Street)
                                            .Replace("{companyZipAndCity}", companyAddress.ZipCode + " " + companyAddress.City);
            string subject = address.Country != "DE" ? $"Your invoice from {companyName}" : $"Deine Rechnung von {companyName}";
            _mailHelper.SendEmail(customer.Email, subject, template, invoicePath, true);
        }

        /// <summary>
        /// Only Kaufland orders upload the invoice; a false result is logged, and other channels
        /// get no upload.
        /// </summary>
        private void HandleSalesChannelInvoiceUpload(Order order, string invoicePath)
        {
            if (order.SalesChannel == SalesChannel.kaufland && !kauflandAPIHandler.UploadOrderInvoice(order.OrderId, invoicePath))
            {
                LogError($"Fehler: Rechnung für Bestellung {order.OrderId} konnte nicht bei Kaufland hochgeladen werden.");
            }
        }

        /// <summary>
        /// Every failure passes through here, so anything logged turns the admin mail into a
        /// failure report.
        /// </summary>
        private void LogError(string message)
        {
            _errorList.Add(message);
            Console.WriteLine($"[ERROR] {message}");
        }
    }
}
