using System;

namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Marketplace order. OrderId is the marketplace's order number, State an OrderState value.
    /// </summary>
    public class Order
    {
        public int Id { get; set; }
        public string OrderId { get; set; }
        public string SalesChannel { get; set; }
        public DateTime DateShipped { get; set; }
        public int CustomerId { get; set; }
        public double Price { get; set; }
        public double ShippingCost { get; set; }
        public string TrackingNumber { get; set; }
        public string State { get; set; }
        /// <summary>
        /// Name of the customer, filled only by GetAllOrdersNew (not a column of `Order`).
        /// </summary>
        public string CustomerName { get; set; }
    }
}
