/*
 * Creates a DHL parcel that sends a return back to a customer, with the company master data as
 * shipper and the given customer and address as consignee. Execute builds the shipment order,
 * submits it through DHLAPIHandler, stores the returned label as a shipping document named after
 * the id, and returns the shipment number. The constructor only stores its inputs, and each
 * Execute call creates and stores a new shipment.
 */
using EigenbelegToolAlpha.APIHandler.DHL;
using EigenbelegToolAlpha.APIHandler.DHL.Responses;
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.Rest.BackMarket
{
    public class SendReturnToCustomer
    {
        DHLAPIHandler _dhlAPIHandler = new DHLAPIHandler(false);

        ShippingDocumentService _shippingDocumentService;

        ShippingProductDetails _dhlDetails = new ShippingProductDetails();
        Customer _customer;
        Order _order;
        Objects.Address _address;
        int _id;
        DBManager dBManager = new DBManager();

        /// <summary>
        /// The id is used only to name the stored label file.
        /// </summary>
        public SendReturnToCustomer(Order order, Customer customer, Objects.Address address, int id)
        {
            _customer = customer;
            _order = order;
            _address = address;
            _shippingDocumentService = new ShippingDocumentService(dBManager);
            _id = id;
        }

        // Logic for return
        public string Execute()
        {
            // On every call this replaces the field's initial value with the details for the Paket
            // product, which supply the product code and the billing number.
            _dhlDetails = ShippingProductConsts.GetProductDetails(ShippingProductConsts.productNamePaket);

            DHLShipmentOrder order1 = new DHLShipmentOrder()
            {
                Profile = "STANDARD_GRUPPENPROFIL",
                
                Shipments = new List<ShipmentOrderDetail>()
                {
                    new ShipmentOrderDetail()
                    {
                         // As a reference example, order "12345" gives "Retoure Rücksendung
                         // 12345". Both countries are fixed to DEU and the weight to 1000 g.
                         Product = _dhlDetails.ProductCode,
                         BillingNumber = _dhlDetails.BillingNo,
                         RefNo = @"Retoure Rücksendung " + _order.OrderId,
                         
                        // Address of us
                        Shipper= new Shipper()
                        {
                            Name1 = UserFileManagement.MasterData.CompanyName,
                            AddressStreet = UserFileManagement.MasterDataAddress.Street,
                            PostalCode = UserFileManagement.MasterDataAddress.ZipCode,
                            City = UserFileManagement.MasterDataAddress.City,
                            Country = "DEU",
                            Email = UserFileManagement.MasterData.Email,
                            Phone = UserFileManagement.MasterData.Phone
                        },

                        Consignee = new Consignee()
                        {
                            Name1 = _customer.Name,
                            AddressStreet = _address.Street + " " + _address.HouseNumber,
                            PostalCode = _address.ZipCode,
                            City = _address.City,
                            Country = "DEU",
                        },
                        Details=new ShipmentDetails()
                        {
                            Weight=new Weight()
                            {
                                Uom="g",
                                Value=1000
                            }
                        }
                    }
                }
            };

            // There is no try/catch here: errors from the API call, or a response without items,
            // end Execute with an exception before anything is stored.
            ShipmentOrderResponse resultOrder1 = _dhlAPIHandler.CreateShipment
            (
                order1
            );

            // For id 42 the file is "R-42.pdf". The label is kept as the Base64 text from the
            // response, categorised as a return fixed for the customer, with
            // AlreadyHandledShippingCreation left false.
            _shippingDocumentService.AddShippingDocument(new ShippingDocument()
            {
                FileName = @"R-" + _id + ".pdf",
                Base64EncodedString = resultOrder1.Items[0].Label.B64,

                DateUploaded = DateTime.Now,
                UploadedBy = UserFileManagement.CurrentUser,
                Category = ShippingDocumentCategory.returnFixedForCustomer,
                AlreadyHandledShippingCreation = false,
                DocumentType = "Etikett",
            });

            // Only the first shipment's number is returned, matching the single shipment sent.
            return resultOrder1.Items[0].ShipmentNo.ToString();
        }
    }
}
