/*
 * Pushes tracking data for shipped orders back to BackMarket, eBay and Kaufland, then builds
 * LexOffice invoices, emails them to buyers and uploads them to Kaufland for Kaufland orders.
 * UpdateOrdersToday and FulfillSingleOrder are the entry points: each picks orders, hands them to
 * the per-channel Process methods, then to CreateAndSendInvoices, and finally reports through
 * SendAdminMail. Per-order API failures are caught inside the loops and recorded through LogError
 * in an error list shared by all methods, which the admin mail then reports. Each order's lines
 * are split into invoices by tax treatment, and every invoice PDF passes through one temporary
 * file that the next download overwrites.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.Ebay;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Models.Order;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.LexOffice;
using EigenbelegToolAlpha.Objects.LexOffice.Responses;
using EigenbelegToolAlpha.Properties;
using EigenbelegToolAlpha.Services.Mail;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.Rest;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EigenbelegToolAlpha.Services.Rest
{
    public class OrderFulfillmentService
    {
        private readonly DBManager dbManager;
        private readonly OrderService orderService;
        private readonly DeviceService deviceService;
        private readonly OrderlineService orderlineService;
        private readonly CustomerService customerService;
        private readonly AddressService addressService;
        private readonly APIHandler.BackMarketAPIHandler backMarketAPIHandler;
        private readonly KauflandAPIHandler kauflandAPIHandler;
        private readonly EbayApiHandler ebayApiHandler;
        private readonly LexOfficeAPIHandler lexOfficeAPIHandler;
        private readonly EmailHelper _mailHelper;
        private readonly EigenbelegToolAlpha.Services.OnlyForObjects.InventoryService _inventoryService;
        private readonly OrderShipmentService _orderShipmentService;
        /// <summary>
        /// Fixed desktop path that every downloaded invoice is written to; each invoice overwrites
        /// the previous one, so its email and upload must finish before the next invoice is
        /// downloaded.
        /// </summary>
        private string tempFilePath;
        /// <summary>
        /// Collects every message from LogError. It is created only in the constructor and nothing
        /// in this class empties it, so the admin mail of a reused instance also lists errors from
        /// earlier runs.
        /// </summary>
        private List<string> _errorList;

        public OrderFulfillmentService()
        {
            // One DBManager is built here and passed to every database-backed service below, so
            // they all share it.
            dbManager = new DBManager();
            _orderShipmentService = new OrderShipmentService(dbManager);
            orderService = new OrderService(dbManager);
            orderlineService = new OrderlineService(dbManager);
            customerService = new CustomerService(dbManager);
            addressService = new AddressService(dbManager);
            deviceService = new DeviceService(dbManager);
            _inventoryService = new EigenbelegToolAlpha.Services.OnlyForObjects.InventoryService(dbManager);
            backMarketAPIHandler = new APIHandler.BackMarketAPIHandler();
            kauflandAPIHandler = new KauflandAPIHandler();
            ebayApiHandler = new EbayApiHandler();
            lexOfficeAPIHandler = new LexOfficeAPIHandler();
            _mailHelper = new EmailHelper();
            tempFilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Rechnung.pdf");
            _errorList = new List<string>();
        }

        /// <summary>
        /// Handles all orders the order service reports as shipped today, except those of the
        /// external channel. Each channel gets its own pass, then invoices are made for the whole
        /// list. An exception that escapes these calls is logged and skips the remaining steps, but
        /// the admin mail is still sent because it comes after the catch.
        /// </summary>
        public void UpdateOrdersToday()
        {
            try
            {
                List<Objects.Order> orders = orderService.GetShippedOrdersToday().Where(o => o.SalesChannel != SalesChannel.external).ToList();

                // The three passes only report shipping to marketplaces; an order whose channel
                // matches none of them skips them but is still invoiced below.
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
        /// Runs the same steps as UpdateOrdersToday for one order, looked up by its marketplace
        /// order id rather than the internal Id, with no check on its ship date. A missing or
        /// external order is logged and the method returns from inside the try, which also skips
        /// SendAdminMail, since that call sits after the try block and not in a finally.
        /// </summary>
        public void FulfillSingleOrder(string externalOrderId)
        {
            try
            {
                var order = orderService.GetOrderByOrderId(externalOrderId);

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

                // Process based on channel
                if (order.SalesChannel == SalesChannel.backMarket)
                {
                    ProcessBackMarketOrders(new List<Objects.Order> { order });
                }
                if (order.SalesChannel == SalesChannel.ebay)
                {
                    ProcessEbayOrders(new List<Objects.Order> { order });
                }
                if (order.SalesChannel == SalesChannel.kaufland)
                {
                    ProcessKauflandOrders(new List<Objects.Order> { order });
                }

                // Create invoice for this order
                CreateAndSendInvoices(new List<Objects.Order> { order });
            }
            catch (Exception ex)
            {
                LogError($"Fehler beim Fulfillment der Bestellung {externalOrderId}: {ex.Message}");
            }
            SendAdminMail();
        }

        /// <summary>
        /// Reports each order's tracking number and a serial to BackMarket. The serial is sent only
        /// for single-unit orders: two lines of quantity 1 sum to 2 and an empty string goes out,
        /// while one line of quantity 1 sends that device's IMEI, or null if no device is found.
        /// The lookups run before the try, so their exceptions are not caught here and reach the
        /// caller's catch.
        /// </summary>
        private void ProcessBackMarketOrders(List<Objects.Order> orders)
        {
            foreach (var order in orders)
            {
                var orderLines = orderlineService.GetAllOrderlinesByOrderId(order.Id);
                var serialNumber = orderLines.Sum(ol => ol.Quantity) > 1 ? string.Empty : deviceService.GetDeviceById(orderLines[0].DeviceId)?.IMEI;
                var shipment = _orderShipmentService.GetOrderShipmentByOrderId(order.Id);

                try
                {
                    backMarketAPIHandler.UpdateOrder(order.OrderId, shipment.TrackingNo, serialNumber);
                }
                catch (Exception ex)
                {
                    LogError($"Fehler beim Aktualisieren der BackMarket-Bestellung {order.OrderId}: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Marks each eBay order shipped with a fulfillment that covers every line item eBay
        /// returns for the order, each at its full quantity, with the stored tracking number, the
        /// current UTC time and a carrier code derived from the shipment.
        /// </summary>
        private void ProcessEbayOrders(List<Objects.Order> orders)
        {
            foreach (var order in orders)
            {
                try
                {
                    // Get shipment information for this order
                    var shipment = _orderShipmentService.GetOrderShipmentByOrderId(order.Id);

                    // Fetch the eBay order from the API
                    var ebayOrder = ebayApiHandler.GetEbayOrder(order.OrderId);

                    // Create shipping fulfillment with actual tracking number and shipping carrier
                    var fulfillment = new EbayShippingFulfillment
                    {
                        LineItems = ebayOrder.LineItems.Select(item => new LineItemReference
                        {
                            LineItemId = item.LineItemId,
                            Quantity = item.Quantity
                        }).ToList(),
                        ShippedDate = DateTime.UtcNow,
                        ShippingCarrierCode = GetEbayShippingCarrierCode(shipment),
                        TrackingNumber = shipment.TrackingNo
                    };

                    ebayApiHandler.CreateShippingFulfilment(order.OrderId, fulfillment);
                }
                catch (Exception ex)
                {
                    LogError($"Fehler beim Aktualisieren der eBay-Bestellung {order.OrderId}: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Maps the stored shipper to eBay's carrier text: only DEUTSCHE_POST gets the Deutsche
        /// Post label, and any other value is sent as DHL Germany.
        /// </summary>
        private string GetEbayShippingCarrierCode(OrderShipment shipment)
        {
            if (shipment.Shipper == ShippingCompanies.DEUTSCHE_POST) return "Deutsche Post (DHL)";
            return "DHL Germany";
        }

        /// <summary>
        /// Kaufland tracks shipping per order unit, so the units still to be sent are fetched once
        /// for each order, and every unit whose IdOrder equals this order's OrderId is marked sent
        /// with the tracking number and a fixed carrier of DHL. The shipment lookup runs outside
        /// the try, so its exceptions reach the caller.
        /// </summary>
        private void ProcessKauflandOrders(List<Objects.Order> orders)
        {
            foreach (var order in orders)
            {
                var shipment = _orderShipmentService.GetOrderShipmentByOrderId(order.Id);

                try
                {
                    // GetOrderUnits pages through all units still waiting to be sent, 30 a page.
                    var offeredOrders = kauflandAPIHandler.GetOrderUnits("de", "need_to_be_sent", 30, 0);

                    foreach (var ouUnit in offeredOrders)
                    {
                        if (ouUnit.IdOrder == order.OrderId)
                        {
                            kauflandAPIHandler.MarkOrderUnitAsSent(ouUnit.IdOrderUnit, shipment.TrackingNo, "DHL");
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
        /// Mails the run report. When LogError has recorded anything, the status reads Gescheitert
        /// and the mail goes to the handlingZapier address; with no errors it reads Erfolgreich and
        /// goes to the logging address. For errors a and b, Prepend adds a lone dash, so the join
        /// yields a line with just a dash, then lines "- a" and "- b".
        /// </summary>
        private void SendAdminMail()
        {
            bool isSuccess = _errorList.Count > 0;

            string subject = DateTime.Now.ToString() + " bg worker: Post-Shipment Fulfillment";
            string status = isSuccess ? "Gescheitert" : "Erfolgreich";
            string body = $"Status: {status}\r\n\r\nFehlerliste: {(_errorList.Any() ? string.Join("\r\n- ", _errorList.Prepend("-")) : "Keine weiteren Fehler")}";

            if (isSuccess)
                _mailHelper.SendEmail(MailAddresses.handlingZapier, subject, body);
            else
                _mailHelper.SendEmail(MailAddresses.logging, subject, body);
        }

        /// <summary>
        /// Chooses the English template for any invoice country other than exactly DE and the
        /// German one for DE, fills in the customer name and the company name and address from the
        /// user's master data, and passes the invoice path to the mail helper along with a subject
        /// in the same language.
        /// </summary>
        private void SendInvoiceEmail(Objects.Customer customer, Objects.Address address, string invoicePath)
        {
            string companyName = UserFileManagement.MasterData.CompanyName;
            var masterDataAddress = UserFileManagement.MasterDataAddress;

            var genericResource = address.Country != "DE" ? EigenbelegToolAlpha.Properties.Resources.template_english : EigenbelegToolAlpha.Properties.Resources.template_german;

            genericResource = genericResource
                .Replace("{Name}", customer.Name)
                .Replace("{companyName}", companyName)
                .Replace("{companyStreet}", masterDataAddress.Street)
                .Replace("{companyZipAndCity}", $"{masterDataAddress.ZipCode} {masterDataAddress.City}");

            var subject = address.Country != "DE" ? $"Your invoice from {companyName}" : $"Deine Rechnung von {companyName}";

            _mailHelper.SendEmail(customer.Email, subject, genericResource, invoicePath, true);
        }

        /// <summary>
        /// Public so callers can invoice orders directly, which is why external orders are filtered
        /// out again here. Each order runs in its own try, so a failed invoice is logged and the
        /// loop continues with the next order.
        /// </summary>
        public void CreateAndSendInvoices(List<Objects.Order> orders)
        {
            foreach (Objects.Order order in orders.Where(o => o.SalesChannel != SalesChannel.external))
            {
                try
                {
                    ProcessOrder(order);
                }
                catch (Exception ex)
                {
                    LogError($"Fehler beim Erstellen und Versenden der Rechnung für Bestellung {order.OrderId}: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Loads the customer, the invoice address and the order lines, creates a new LexOffice
        /// contact for this order's buyer, then issues one invoice per tax group against that
        /// contact. A null customer or address throws here, and CreateAndSendInvoices catches it.
        /// </summary>
        private void ProcessOrder(Objects.Order order)
        {
            Objects.Customer customer = customerService.GetCustomerById(order.CustomerId);
            Objects.Address address = addressService.GetAddressById(customer.InvoiceAddressId);
            List<Objects.Orderline> orderlines = orderlineService.GetAllOrderlinesByOrderId(order.Id);
            ContactResponse createdContact = CreateLexOfficeContact(customer, address);

            var taxGroups = GroupOrderlinesByTax(orderlines, order);

            foreach (var group in taxGroups)
            {
                CreateAndSendInvoice(order, customer, address, group.Items, createdContact.Id);
            }
        }

        /// <summary>
        /// Sorts lines into an exempt group at 0 percent (Recommerce items and SKUs with no
        /// inventory entry) and a regular group at 19 percent (every other category, accessories
        /// included). For example, a Recommerce phone and an unknown SKU both go to the exempt
        /// group and an accessory to the regular one, giving two groups and therefore two invoices.
        /// The exempt group comes first and empty groups are dropped, so the result holds zero to
        /// two groups.
        /// </summary>
        private List<TaxGroup> GroupOrderlinesByTax(List<Objects.Orderline> orderlines, Objects.Order order)
        {
            var regularTaxGroup = new TaxGroup(false);
            var exemptTaxGroup = new TaxGroup(true);

            foreach (var orderline in orderlines)
            {
                // Check if this orderline's SKU matches an inventory item with Recommerce category
                var inventoryItem = _inventoryService.GetInventoryBySKU(orderline.SKU);
                bool isRecommerce = inventoryItem != null && inventoryItem.Category == InventoryCategory.Recommerce;
                bool isAccessoire = inventoryItem != null && inventoryItem.Category == InventoryCategory.Accessoires;
                bool isNoInventoryItem = inventoryItem == null;

                int taxRate = isRecommerce || isNoInventoryItem ? 0 : 19;

                // Get description for Recommerce items
                string description = GetDescriptionForOrderline(orderline, isRecommerce);

                // Unit prices are sent as gross amounts, matching the gross tax type set on the
                // invoice; the orderline price is converted to decimal.
                var lineItem = new Objects.LexOffice.LineItem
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
                        TaxRatePercentage = taxRate
                    },
                    DiscountPercentage = 0
                };

                if (isRecommerce || isNoInventoryItem)
                {
                    exemptTaxGroup.AddItem(lineItem, isRecommerce);
                }
                else
                {
                    regularTaxGroup.AddItem(lineItem, false);
                }
            }

            var taxGroups = new List<TaxGroup>();
            if (exemptTaxGroup.Items.Count > 0)
                taxGroups.Add(exemptTaxGroup);
            if (regularTaxGroup.Items.Count > 0)
                taxGroups.Add(regularTaxGroup);

            return taxGroups;
        }

        /// <summary>
        /// Returns an IMEI line only for Recommerce items whose device has a non-blank IMEI. Every
        /// other case yields null, and a failed device lookup is logged instead of stopping the
        /// invoice.
        /// </summary>
        private string GetDescriptionForOrderline(Objects.Orderline orderline, bool isRecommerce)
        {
            if (!isRecommerce) return null;

            try
            {
                // Try to get the device for this orderline to retrieve the IMEI
                var device = deviceService.GetDeviceById(orderline.DeviceId);
                if (device != null && !string.IsNullOrWhiteSpace(device.IMEI))
                {
                    return $"Seriennummer (IMEI): {device.IMEI}";
                }
            }
            catch (Exception ex)
            {
                // If we can't get the device, log it and return null (no description)
                LogError($"Fehler beim Abrufen der IMEI für Orderline {orderline.Id}: {ex.Message}");
            }

            return null;
        }


        /// <summary>
        /// Builds a shipping line at 0 percent tax for a positive ShippingCost; zero or negative
        /// costs give null, and the caller then adds no line.
        /// </summary>
        private Objects.LexOffice.LineItem GetShippingCosts(Objects.Order order)
        {
            double shippingCost = order.ShippingCost;

            if (shippingCost > 0)
            {
                return new Objects.LexOffice.LineItem
                {
                    Type = "custom",
                    Name = "Versandkosten",
                    Quantity = 1,
                    UnitName = "Stück",
                    UnitPrice = new UnitPrice
                    {
                        Currency = "EUR",
                        GrossAmount = Convert.ToDecimal(order.ShippingCost),
                        TaxRatePercentage = 0,
                    },
                    DiscountPercentage = 0,
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Turns one tax group into a LexOffice invoice, renders it, downloads the PDF to the
        /// shared temp file, then mails it and uploads it where the channel needs that. The
        /// shipping line is appended to the passed list in place, so the group's own item list
        /// gains it as well.
        /// </summary>
        private void CreateAndSendInvoice(Objects.Order order, Objects.Customer customer, Objects.Address address, List<Objects.LexOffice.LineItem> lexofficeItems, string contactId)
        {
            // Checked before the shipping line is added, because that line is always at 0 percent
            // and would otherwise put the §25a remark on every invoice that has shipping costs.
            bool isExempt = lexofficeItems.Any(li => li.UnitPrice.TaxRatePercentage == 0);
            var shippingCost = GetShippingCosts(order);
            if (shippingCost != null)
            {
                lexofficeItems.Add(shippingCost);
            }

            var remarks = new List<string>();
            if (isExempt)
            {
                remarks.Add("Hinweis: Differenzbesteuerte Waren nach §25a UStG");
            }
            remarks.Add("Vielen Dank für Ihren Einkauf");

            // Both the voucher date and the shipping date come from DateShipped, formatted with
            // milliseconds and a UTC offset.
            var invoice = new Objects.LexOffice.Invoice
            {
                Archived = false,
                Address = new Objects.LexOffice.Address
                {
                    ContactId = contactId,
                    Name = customer.Name,
                    Street = $"{address.Street} {(address.HouseNumber == 0 ? "" : address.HouseNumber.ToString())}".Trim(),
                    City = address.City,
                    Zip = address.ZipCode,
                    CountryCode = address.Country,
                    Supplement = string.IsNullOrWhiteSpace(address.AdditionalInfo) ? "-" : address.AdditionalInfo
                },
                LineItems = lexofficeItems,
                TotalPrice = new TotalPrice
                {
                    Currency = "EUR"
                },
                TaxConditions = new TaxConditions
                {
                    TaxType = "gross"
                },
                PaymentConditions = new PaymentConditions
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

                Remark = string.Join("\r\n", remarks),
                VoucherDate = order.DateShipped.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")
            };

            // These calls must run in this order: rendering needs the id of the created invoice,
            // and the download needs the file id that rendering returns.
            var createdInvoice = lexOfficeAPIHandler.CreateInvoice(invoice);
            var fileID = lexOfficeAPIHandler.RenderInvoiceDocument(createdInvoice.Id);

            // Email and upload happen only after a successful download. A failed download is
            // logged here.
            if (lexOfficeAPIHandler.DownloadInvoiceFile(fileID, tempFilePath))
            {
                SendInvoiceEmail(customer, address, tempFilePath);
                HandleSalesChannelInvoiceUpload(order, tempFilePath);
            }
            else
            {
                LogError($"Fehler: Rechnung für Bestellung {order.OrderId} konnte nicht heruntergeladen werden.");
            }
        }

        /// <summary>
        /// Builds a person contact with the customer role from the invoice address's first and last
        /// name, while the invoice address block shows customer.Name instead.
        /// </summary>
        private ContactResponse CreateLexOfficeContact(Objects.Customer customer, Objects.Address address)
        {
            var contact = new Objects.LexOffice.Contact
            {
                Person = new Objects.LexOffice.Person
                {
                    FirstName = address.FirstName,
                    LastName = address.LastName
                },
                Roles = new ContactRoles
                {
                    Customer = new CustomerRole()
                }
            };
            return lexOfficeAPIHandler.CreateContact(contact);
        }

        /// <summary>
        /// Only Kaufland orders get the invoice uploaded, and a false result is logged; no upload
        /// is attempted for other channels.
        /// </summary>
        private void HandleSalesChannelInvoiceUpload(Objects.Order order, string invoicePath)
        {
            if (order.SalesChannel == SalesChannel.kaufland)
            {
                bool uploadSuccess = kauflandAPIHandler.UploadOrderInvoice(order.OrderId, invoicePath);
                if (!uploadSuccess) LogError($"Fehler: Rechnung für Bestellung {order.OrderId} konnte nicht bei Kaufland hochgeladen werden.");
            }
        }

        /// <summary>
        /// Records the message for the admin mail and also prints it to the console with an error
        /// prefix.
        /// </summary>
        private void LogError(string message)
        {
            _errorList.Add(message);
            Console.WriteLine("[ERROR] " + message);
        }
    }
}
