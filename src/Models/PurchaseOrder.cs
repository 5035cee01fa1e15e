/*
 * A purchase order record with customer name, payment method, tracking number, and links to chat
 * and listing. Price and PriceWithoutCommission are kept as separate doubles, and Status is free
 * text.
 */
using System;

namespace EigenbelegToolAlpha.Models
{
    public class PurchaseOrder
    {
        public int Id { get; set; }
        public DateTime DateCreated { get; set; }
        public string CustomerName { get; set; }
        public string TrackingNumber { get; set; }
        public string PaymentMethod { get; set; }
        public double Price { get; set; }
        public double PriceWithoutCommission { get; set; }
        public string LinkChat { get; set; }
        public string LinkListing { get; set; }
        public string Comment { get; set; }
        public string Status { get; set; }
    }
}
