/*
 * Carries one order's shipment record: its order id, tracking number, carrier from the
 * ShippingCompany enum, and label data kept as a string.
 */
using EigenbelegToolAlpha.APIHandler.DHL;
using RestSharp;

namespace EigenbelegToolAlpha.Services.bg_workers.CreationShippingDocuments
{
    public class CreationHandler

    {
        public CreationHandler() { }



    }
    public class OrderShipment
    {
        public string TrackingNumber { get; set; }
        public ShippingCompany Shipper { get; set; }   // enum
        public string LabelData { get; set; }
        public string OrderId { get; set; }
    }
}
