/*
 * A created shipping label for an order: tracking number, shipper, label data as text (base64
 * where ShippingLabelCreator fills it) and creation time.
 */
using EigenbelegToolAlpha.DBInteraction;
using System;

namespace EigenbelegToolAlpha.Models.Order
{
    public class OrderShipment
    {
        public int Id { get; set; }
        public string TrackingNo { get; set; }
        public string LabelData { get; set; }
        public string Shipper { get; set; }
        public DateTime DateCreated { get; set; }
        public int OrderId { get; set; }
    }
}
