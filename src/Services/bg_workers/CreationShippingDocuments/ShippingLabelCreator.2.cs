/*
 * Creates a shipping label for one order through the DHL shipment API or a Deutsche Post checkout,
 * and returns it as an OrderShipment without saving it. CreateShippingLabel loads the customer's
 * address and takes the given shipping product or asks ShippingProductSelector for one. It stores
 * order, address, product and weight in instance fields, then branches by shipper; the label
 * builders read those fields. API and address problems inside the builders add a German message to
 * the static ErrorList and return null instead of throwing, and callers read ErrorList afterwards.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.DHL;
using EigenbelegToolAlpha.APIHandler.DHL.Models;
using EigenbelegToolAlpha.APIHandler.DHL.Responses;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.DBInteraction;
using EigenbelegToolAlpha.Models.Order;
using EigenbelegToolAlpha.Models.Result;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Repositories.InternationalShippingDocuments;
using EigenbelegToolAlpha.View.OrdersOverViews;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Windows.Forms;
using UserFileManagement;
using Language = EigenbelegToolAlpha.ConstsAndEnums.Language;

namespace EigenbelegToolAlpha.Services.bg_workers.CreationShippingDocuments
{
    public class ShippingLabelCreator
    {
        private DBManager _dbManager;
        private CustomerService _customerService;
        private AddressService _addressService;
        private OrderlineService _orderlineService;
        private ShippingProductSelector _shippingProductSelector;
        private DHLAPIHandler _dHLAPIHandler;
        /// <summary>
        /// Static, and replaced with a new list by every constructor, so all instances share one
        /// list and messages gathered before the latest construction are dropped.
        /// </summary>
        public static List<string> ErrorList;

        /// <summary>
        /// Per-call state written by CreateShippingLabel and read by the label builders, so one
        /// instance handles one order at a time.
        /// </summary>
        private ShippingProductDetails _shippingProductDetails;
        private Order _order;
        private Address _address;
        private OrderShipment _orderShipment;
        private int _weightInkg;

        public ShippingLabelCreator()
        {
            _dbManager = new DBManager();
            _customerService = new CustomerService(_dbManager);
            _addressService = new AddressService(_dbManager);
            _orderlineService = new OrderlineService(_dbManager);
            _shippingProductSelector = new ShippingProductSelector();
            _dHLAPIHandler = new DHLAPIHandler(false);
            ErrorList = new List<string>();
        }

        /// <summary>
        /// If no shipping product is passed, ShippingProductSelector picks one from the order and
        /// the address country. weightInKg is in whole kilograms and is converted to grams only for
        /// DHL, so the default of 1 becomes 1000 g.
        /// </summary>
        public OrderShipment CreateShippingLabel(Order order, ShippingProductDetails shippingProduct = null, int weightInKg = 1)
        {
            _order = order;
            // A missing customer or address is not checked here and surfaces as an exception from
            // this method.
            Customer customer = _customerService.GetCustomerById(_order.CustomerId);
            _address = _addressService.GetAddressById(customer.AddressId);
            _shippingProductDetails = shippingProduct;
            _weightInkg = weightInKg;
            if (_shippingProductDetails == null)
            {
                _shippingProductDetails = _shippingProductSelector.GetShippingProduct(order, _address.Country);
            }

            // Cleared so that a result from an earlier call on this instance cannot carry over.
            _orderShipment = null;
            if(_shippingProductDetails.Shipper == ShippingCompanies.DHL)
            {
                _orderShipment = CreateDHLLabel();
            }
            else if(_shippingProductDetails.Shipper == ShippingCompanies.DEUTSCHE_POST)
            {
                _orderShipment = CreateDPLabel();
            }

            // Stays null if the shipper matched neither branch.
            return _orderShipment;
        }

        /// <summary>
        /// Public, but it reads _shippingProductDetails and _weightInkg, so it works only after
        /// CreateShippingLabel has set them for the same order. The customer and address are loaded
        /// again from _order before the address checks.
        /// </summary>
        public OrderShipment CreateDHLLabel()
        {
            Customer customer = _customerService.GetCustomerById(_order.CustomerId);
            _address = _addressService.GetAddressById(customer.AddressId);
            var orderlines = _orderlineService.GetAllOrderlinesByOrderId(_order.Id);
            // The address checks run before any request, so a flagged address makes no API call
            // and returns null with its message already in ErrorList.
            if (IsSpecialCase() == true)
            {
                return null;
            }

            try
            {
                DHLShipmentOrder dHLShipmentOrder = new DHLShipmentOrder()
                {
                    Profile = "STANDARD_GRUPPENPROFIL",
                    Shipments = new List<ShipmentOrderDetail>
                    {
                        new ShipmentOrderDetail
                        {
                            // Product code and billing number come from the chosen shipping
                            // product, and the sender block comes from MasterData and
                            // MasterDataAddress with its country fixed to DEU. The receiver
                            // country is looked up in Iso2ToIso3 by the address's code, and a code
                            // missing from the map is sent as NO_MATCHING_COUNTRY. Weight is sent
                            // in grams; for example, 2 kg gives 2000.
                            Product = _shippingProductDetails.ProductCode,
                            BillingNumber = _shippingProductDetails.BillingNo,
                            RefNo = GetOrderReference(),
                            Shipper = new Shipper()
                            {
                                Name1 = MasterData.CompanyName,
                                AddressStreet = MasterDataAddress.Street,
                                PostalCode = MasterDataAddress.ZipCode,
                                City = MasterDataAddress.City,
                                Country = "DEU",
                                Email = MasterData.Email,
                                Phone = MasterData.Phone
                            },
                            Consignee = new Consignee()
                            {
                                Name1 = _address.FirstName + " " + _address.LastName,
                                AddressStreet = _address.Street,
                                PostalCode = _address.ZipCode,
                                City = _address.City,
                                Country = ShippingProductConsts.Iso2ToIso3.ContainsKey(_address.Country) ? ShippingProductConsts.Iso2ToIso3[_address.Country] : "NO_MATCHING_COUNTRY",
                            },
                            Details = new ShipmentDetails()
                            {
                                Weight = new Weight()
                                {
                                    Uom = "g",
                                    Value = (_weightInkg * 1000)
                                }
                            }
                        }
                    }
                };
                // Optional receiver fields are set only when the address has them, and stay unset
                // otherwise.
                if (!string.IsNullOrEmpty(_address.AdditionalInfo))
                {
                    dHLShipmentOrder.Shipments[0].Consignee.AdditionalAddressInformation = _address.AdditionalInfo;
                }
                if (!string.IsNullOrEmpty(_address.CompanyName))
                {
                    dHLShipmentOrder.Shipments[0].Consignee.Name2 = _address.CompanyName;
                }
                // Only the first returned item is read, for both the tracking number and the
                // base64 label. A response without items throws inside the try and ends as an
                // ErrorList entry.
                ShipmentOrderResponse response = _dHLAPIHandler.CreateShipment(dHLShipmentOrder);
                OrderShipment shipment = new OrderShipment()
                {
                    TrackingNo = response.Items[0].ShipmentNo,
                    Shipper = ShippingCompanies.DHL,
                    LabelData = response.Items[0].Label.B64,
                    DateCreated = DateTime.Now,
                    OrderId = _order.Id
                };
                return shipment;
            }
            catch (Exception ex)
            {
                // Any exception from building, sending or reading the response lands here. The
                // message names the order's OrderId, not its database Id.
                ErrorList.Add("Fehler beim Erstellen des DHL Versandscheins für " + _order.OrderId + ": " + ex.Message);
                return null;
            }


        }

        /// <summary>
        /// Uses the order's OrderId as the DHL reference and appends " KL" for the kaufland sales
        /// channel; for example, 12345 becomes "12345 KL".
        /// </summary>
        private string GetOrderReference()
        {
            string orderRef = _order.OrderId;
            if(_order.SalesChannel == SalesChannel.kaufland)
            {
                orderRef += " KL";
            }

            return orderRef;
        }

        /// <summary>
        /// Flags addresses that need manual postage and records the reason in ErrorList. The first
        /// check looks for packstation, filiale or postfach anywhere in the lowercased street or
        /// additional info; for example, "Packstation 123" matches.
        /// </summary>
        private bool IsSpecialCase()
        {
            string[] keywords = { "packstation", "filiale", "postfach" };
            if ((!string.IsNullOrEmpty(_address.Street) && keywords.Any(keyword => _address.Street.ToLower().Contains(keyword)) == true) ||
                (!string.IsNullOrEmpty(_address.AdditionalInfo) && keywords.Any(keyword => _address.AdditionalInfo.ToLower().Contains(keyword)) == true))
            {
                ErrorList.Add("Die Adresse von " + _order.OrderId + " scheint eine Packstation, Postfiliale oder Postfach zu beinhalten, bitte manuell frankieren.");
                return true;
            }

            // The house-number check fires only when both street and additional info are non-empty
            // and neither contains a digit. "Hauptstraße" with "Hinterhaus" is flagged, while
            // "Hauptstraße" with empty additional info passes.
            if ((!string.IsNullOrEmpty(_address.Street) && _address.Street.Any(c => char.IsDigit(c)) == false) &&
                (!string.IsNullOrEmpty(_address.AdditionalInfo) && _address.AdditionalInfo.Any(c => char.IsDigit(c)) == false))
            {
                ErrorList.Add("Die Adresse von " + _order.OrderId + " hat keine Hausnummer.");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a one-position Deutsche Post cart whose total is the shipping product's amount.
        /// Sender and receiver country are both fixed to DEU, and the receiver's additional info
        /// goes into AdditionalName.
        /// </summary>
        private OrderShipment CreateDPLabel()
        {
            var customer = _customerService.GetCustomerById(_order.CustomerId);
            _address = _addressService.GetAddressById(customer.AddressId);
            // This block sits outside the try, so a ProductCode that is not an integer string
            // throws FormatException to the caller instead of adding to ErrorList.
            ShoppingCartPdfRequest productsRequest = new ShoppingCartPdfRequest()
            {
                Total = _shippingProductDetails.Amount,
                Positions = new List<ShoppingCartPdfPosition>
                {
                    new ShoppingCartPdfPosition
                    {
                        ProductCode = Convert.ToInt32(_shippingProductDetails.ProductCode),
                        ImageID = 0,
                        Address = new AddressInfo()
                        {
                            Sender = new PersonAddress()
                            {
                                Name = MasterData.CompanyName,
                                AddressLine1 = MasterDataAddress.Street,
                                PostalCode = MasterDataAddress.ZipCode,
                                City = MasterDataAddress.City,
                                Country = "DEU"
                            },
                            Receiver = new PersonAddress()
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
            if (!string.IsNullOrEmpty(_address.AdditionalInfo))
            {
                productsRequest.Positions[0].Address.Receiver.AdditionalName = _address.AdditionalInfo;
            }

            try
            {
                // The checkout is sent by a separate handler built with true, unlike the
                // _dHLAPIHandler field, which was built with false.
                DHLAPIHandler dHLAPIHandler = new DHLAPIHandler(true);
                DeutschePostCheckoutResponse response = dHLAPIHandler.CreateCheckout(productsRequest);
                // A response counts as success only with a non-empty Link, which GetLabelData
                // downloads as the label PDF.
                if(response != null && !string.IsNullOrEmpty(response.Link))
                {
                    // The first voucher's TrackId becomes the tracking number, falling back to its
                    // VoucherId when TrackId is null.
                    OrderShipment shipment = new OrderShipment()
                    {
                        TrackingNo = response.ShoppingCart.VoucherList[0].TrackId ?? response.ShoppingCart.VoucherList[0].VoucherId,
                        Shipper = ShippingCompanies.DEUTSCHE_POST,
                        LabelData = GetLabelData(response.Link),
                        DateCreated = DateTime.Now,
                        OrderId = _order.Id
                    };
                    return shipment;
                }
                else
                {
                    ErrorList.Add("Fehler beim Erstellen des DP Labels für " + _order.OrderId + ": Keine Antwort von der API.");
                    return null;
                }
            }
            catch(Exception ex)
            {
                ErrorList.Add("Fehler beim Erstellen des DP Labels für " + _order.OrderId + ": " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Downloads the label to dp_label.pdf on the current user's desktop, overwriting any
        /// earlier file of that name. It returns the file's bytes as base64, so LabelData has the
        /// same base64 text form as in the DHL path. Download errors are raised inside
        /// CreateDPLabel's try.
        /// </summary>
        private string GetLabelData(string link)
        {
            string downloadFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            string fileName = "dp_label.pdf";
            string savePath = Path.Combine(downloadFolder, fileName);

            using (WebClient client = new WebClient())
            {
                client.DownloadFile(link, savePath);
            }

            return Convert.ToBase64String(File.ReadAllBytes(savePath));
        }
    }
}
