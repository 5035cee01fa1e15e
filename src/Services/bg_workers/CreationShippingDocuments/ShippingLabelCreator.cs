using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.DHL;
using EigenbelegToolAlpha.APIHandler.DHL.Models;
using EigenbelegToolAlpha.APIHandler.DHL.Responses;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Models.Order;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.ModelServices;
using static EigenbelegToolAlpha.UserFileManagement;
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Linq;

namespace EigenbelegToolAlpha.Services.bg_workers.CreationShippingDocuments
{
    /// <summary>
    /// Builds one DHL or Deutsche Post label per call. It keeps the order, address and product of
    /// the current call in instance fields, so one instance should handle one order at a time.
    /// </summary>
    public class ShippingLabelCreator
    {
        private readonly DBManager _dbManager;
        private readonly CustomerService _customerService;
        private readonly AddressService _addressService;
        private readonly OrderlineService _orderlineService;
        private readonly ShippingProductSelector _shippingProductSelector;
        private readonly APIHandler.DHL.DHLAPIHandler _dHLAPIHandler;

        /// <summary>
        /// This list is static, so all instances share it, and every new ShippingLabelCreator
        /// clears it. Callers read the messages collected here after the labels are created.
        /// </summary>
        public static List<string> ErrorList;

        /// <summary>
        /// These fields are set by CreateShippingLabel and read by the label methods, which take no
        /// parameters.
        /// </summary>
        private ShippingProductDetails? _shippingProductDetails;
        private Objects.Order _order;
        private Address? _address;
        private Models.Order.OrderShipment? _orderShipment;
        private int _weightInkg;

        public ShippingLabelCreator()
        {
            _dbManager = new DBManager();
            _customerService = new CustomerService(_dbManager);
            _addressService = new AddressService(_dbManager);
            _orderlineService = new OrderlineService(_dbManager);
            _shippingProductSelector = new ShippingProductSelector();
            _dHLAPIHandler = new APIHandler.DHL.DHLAPIHandler(false);
            ErrorList = new List<string>();
        }


        /// <summary>
        /// Creates a shipping label for the specified order using the given shipping product and weight.
        /// </summary>
        /// <remarks>If no shipping product is specified, the method automatically selects one based on
        /// the order and destination. The method supports different shippers and may create labels for DHL or Deutsche
        /// Post depending on the selected product. The returned OrderShipment contains tracking information and label
        /// data for the created shipment.</remarks>
        /// <param name="order">The order for which to create the shipping label. The order must be valid.</param>
        /// <param name="shippingProduct">The shipping product details to use for the label. If null, the best available shipping product will be
        /// selected automatically based on the order and destination address.</param>
        /// <param name="weightInKg">The weight of the package in kilograms. Must be a positive integer. The default is 1.</param>
        /// <returns>An OrderShipment object containing details about the created shipping label, including tracking number and
        /// label data. Returns null if label creation fails.</returns>
        public Models.Order.OrderShipment? CreateShippingLabel(Objects.Order order, ShippingProductDetails? shippingProduct = null, int weightInKg = 1)
        {
            // The customer's address is loaded before product selection because the automatic
            // selector needs its Country.
            _order = order;
            var customer = _customerService.GetCustomerById(_order.CustomerId);
            _address = _addressService.GetAddressById(customer.AddressId);

            _shippingProductDetails = shippingProduct;
            _weightInkg = weightInKg;

            if (_shippingProductDetails == null)
            {
                _shippingProductDetails = _shippingProductSelector.GetShippingProduct(order, _address.Country);
            }

            _orderShipment = null;
            // Only the product's Shipper decides which carrier call is made.
            if (_shippingProductDetails.Shipper == ShippingCompanies.DHL)
            {
                _orderShipment = CreateDHLLabel();
            }
            else if (_shippingProductDetails.Shipper == ShippingCompanies.DEUTSCHE_POST)
            {
                _orderShipment = CreateDPLabel();
            }

            return _orderShipment;
        }


        /// <summary>
        /// Creates a DHL shipping label for the specified order and returns the resulting order shipment information.
        /// </summary>
        /// <remarks>If the order or shipping address does not meet DHL requirements for special handling
        /// (such as packstations or post offices), the method returns null and no label is created. The method uses
        /// predefined shipper and shipment profile settings based on application configuration. Any errors encountered
        /// during label creation are logged and the method returns null.</remarks>
        /// <returns>An OrderShipment object containing details about the created shipment, or null if the label could not be
        /// created.</returns>
        public Models.Order.OrderShipment? CreateDHLLabel()
        {
            // The address is loaded again and overwrites the field. _order and
            // _shippingProductDetails must already be set, so a direct call needs
            // CreateShippingLabel to have run first.
            var customer = _customerService.GetCustomerById(_order.CustomerId);
            _address = _addressService.GetAddressById(customer.AddressId);
            var orderlines = _orderlineService.GetAllOrderlinesByOrderId(_order.Id);

            // This check runs before the try block. A flagged address returns null and leaves only
            // the IsSpecialCase message in ErrorList.
            if (IsSpecialCase())
            {
                return null;
            }

            try
            {
                DHLShipmentOrder shipmentOrder = new DHLShipmentOrder
                {
                    Profile = "STANDARD_GRUPPENPROFIL",
                    Shipments = new List<ShipmentOrderDetail>
                    {
                        new ShipmentOrderDetail
                        {
                            // Weight is sent in grams, so a weightInKg of 2 becomes 2000 g.
                            Product = _shippingProductDetails.ProductCode,
                            BillingNumber = _shippingProductDetails.BillingNo,
                            RefNo = GetOrderReference(),
                            Shipper = new Shipper
                            {
                                Name1 = MasterData.CompanyName,
                                AddressStreet = MasterDataAddress.Street,
                                PostalCode = MasterDataAddress.ZipCode,
                                City = MasterDataAddress.City,
                                Country = "DEU",
                                Email = MasterData.Email,
                                Phone = MasterData.Phone
                            },
                            Consignee = new Consignee
                            {
                                Name1 = _address.FirstName +" "+ _address.LastName,
                                AddressStreet = _address.Street,
                                PostalCode = _address.ZipCode,
                                City = _address.City,
                                Country = ShippingProductConsts.Iso2ToIso3.ContainsKey(_address.Country) ? ShippingProductConsts.Iso2ToIso3[_address.Country] : "NO_MATCHING_COUNTRY",
                            },
                            Details = new ShipmentDetails
                            {
                                Weight = new Weight
                                {
                                    Uom = "g",
                                    Value = _weightInkg * 1000
                                }
                            }
                        }
                    }
                };

                // The optional consignee fields are set only when they have text, so otherwise
                // they stay unset in the request.
                if (!string.IsNullOrEmpty(_address.AdditionalInfo))
                {
                    shipmentOrder.Shipments[0].Consignee.AdditionalAddressInformation = _address.AdditionalInfo;
                }

                if (!string.IsNullOrEmpty(_address.CompanyName))
                {
                    shipmentOrder.Shipments[0].Consignee.Name2 = _address.CompanyName;
                }

                // Only the first returned item is read. An empty response, like any API error,
                // throws and is logged by the catch below.
                ShipmentOrderResponse shipmentOrderResponse = _dHLAPIHandler.CreateShipment(shipmentOrder);

                var orderShipment = new Models.Order.OrderShipment
                {
                    TrackingNo = shipmentOrderResponse.Items[0].ShipmentNo,
                    Shipper = ShippingCompanies.DHL,
                    LabelData = shipmentOrderResponse.Items[0].Label.B64,
                    DateCreated = DateTime.Now,
                    OrderId = _order.Id
                };


                return orderShipment;
            }
            catch (Exception e)
            {
                ErrorList.Add("Fehler beim Erstellen des DHL Versandscheins für " + _order.OrderId + ": " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// For one sales channel the reference gets the suffix " KL", so "12345" becomes "12345
        /// KL". All other channels send OrderId unchanged.
        /// </summary>
        private string GetOrderReference()
        {
            string orderRef = _order.OrderId;
            if (_order.SalesChannel == SalesChannel.kaufland)
            {
                orderRef += " KL";
            }
            return orderRef;
        }

        private bool IsSpecialCase()
        {
            // Keywords are matched as lowercase substrings, so "Packstation 123" and "Postfiliale"
            // both match.
            var specialCaseKeywords = new[] { "packstation", "filiale", "postfach" };

            // Check if Street contains any special keywords (case-insensitive)
            bool streetMatch = !string.IsNullOrEmpty(_address.Street) &&
                specialCaseKeywords.Any(keyword => _address.Street.ToLower().Contains(keyword));

            // Check if AdditionalInfo contains any special keywords (case-insensitive)
            bool additionalInfoMatch = !string.IsNullOrEmpty(_address.AdditionalInfo) &&
                specialCaseKeywords.Any(keyword => _address.AdditionalInfo.ToLower().Contains(keyword));

            // The keyword check comes first, so a packstation address gets that message instead of
            // the one about a missing house number.
            if (streetMatch || additionalInfoMatch)
            {
                ErrorList.Add("Die Adresse von " + _order.OrderId + " scheint eine Packstation, Postfiliale oder Postfach zu beinhalten, bitte manuell frankieren.");
                return true;
            }

            // Check if both Street AND AdditionalInfo exist but have NO digits in either
            bool streetHasNoDigit = !string.IsNullOrEmpty(_address.Street) &&
                !_address.Street.Any(char.IsDigit);

            // A field that is empty counts as neither matching nor digit-free. Street
            // "Hauptstraße" with AdditionalInfo "Hinterhaus" is flagged. The same street with no
            // AdditionalInfo passes.
            bool additionalInfoHasNoDigit = !string.IsNullOrEmpty(_address.AdditionalInfo) &&
                !_address.AdditionalInfo.Any(char.IsDigit);

            // Only flag as special case if BOTH fields exist but have no digits
            if (streetHasNoDigit && additionalInfoHasNoDigit)
            {
                ErrorList.Add("Die Adresse von " + _order.OrderId + " hat keine Hausnummer.");
                return true;
            }

            return false;
        }

        private Models.Order.OrderShipment? CreateDPLabel()
        {
            var customer = _customerService.GetCustomerById(_order.CustomerId);
            _address = _addressService.GetAddressById(customer.AddressId);

            // Creating JSON Object via Class
            ShoppingCartPdfRequest shoppingCartPdfRequest = new ShoppingCartPdfRequest
            {
                Total = _shippingProductDetails.Amount,
                Positions = new List<ShoppingCartPdfPosition>
                {
                    new ShoppingCartPdfPosition
                    {
                        // This conversion runs before the try block. A non-numeric ProductCode
                        // therefore throws to the caller instead of adding an ErrorList entry.
                        ProductCode = Convert.ToInt32(_shippingProductDetails.ProductCode),
                        ImageID = 0,
                        Address = new AddressInfo
                        {
                            Sender = new PersonAddress
                            {
                                Name = MasterData.CompanyName,
                                AddressLine1 = MasterDataAddress.Street,
                                PostalCode = MasterDataAddress.ZipCode,
                                City = MasterDataAddress.City,
                                Country = "DEU"
                            },
                            Receiver = new PersonAddress
                            {
                                Name = _address.FirstName + " " + _address.LastName,
                                AddressLine1 = _address.Street,
                                PostalCode = _address.ZipCode,
                                City = _address.City,
                                Country = "DEU"
                            }
                        },
                        VoucherLayout = "ADDRESS_ZONE",
                        Position = new LabelPosition()
                    }
                }
            };


            // For this carrier AdditionalInfo is sent as AdditionalName. CompanyName is not sent,
            // and the receiver country is always "DEU".
            if (!string.IsNullOrEmpty(_address.AdditionalInfo))
            {
                shoppingCartPdfRequest.Positions[0].Address.Receiver.AdditionalName = _address.AdditionalInfo;
            }

            try
            {
                DHLAPIHandler checkoutAPIHandler = new DHLAPIHandler(true);
                DeutschePostCheckoutResponse shoppingCartPdfResponse = checkoutAPIHandler.CreateCheckout(shoppingCartPdfRequest);

                if (shoppingCartPdfResponse != null && !string.IsNullOrEmpty(shoppingCartPdfResponse.Link))
                {
                    // Only the first voucher is used. TrackId falls back to VoucherId when it is
                    // null.
                    return new Models.Order.OrderShipment
                    {
                        TrackingNo = shoppingCartPdfResponse.ShoppingCart.VoucherList[0].TrackId ?? shoppingCartPdfResponse.ShoppingCart.VoucherList[0].VoucherId,
                        Shipper = ShippingCompanies.DEUTSCHE_POST,
                        LabelData = GetLabelData(shoppingCartPdfResponse.Link),
                        DateCreated = DateTime.Now,
                        OrderId = _order.Id
                    };
                }
                else
                {
                    ErrorList.Add("Fehler beim Erstellen des DP Labels für " + _order.OrderId + ": Keine Antwort von der API.");
                    return null;
                }
            }
            catch (Exception e)
            {
                ErrorList.Add("Fehler beim Erstellen des DP Labels für " + _order.OrderId + ": " + e.Message);
                return null;
            }
        }


        /// <summary>
        /// Each call overwrites the same dp_label.pdf on the desktop and returns it as Base64, the
        /// same form as the DHL label data. A failed download throws into the catch of
        /// CreateDPLabel.
        /// </summary>
        private string GetLabelData(string link)
        {
            // Define desktop path once
            string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            string fileName = "dp_label.pdf";
            string fullPath = Path.Combine(desktopPath, fileName);

            // Download PDF directly to desktop
            using (WebClient webClient = new WebClient())
            {
                webClient.DownloadFile(link, fullPath);
            }

            // Read file and convert to Base64
            return Convert.ToBase64String(File.ReadAllBytes(fullPath));
        }
    }
}
