/*
 * Plain data holder for a service enquiry and the customer's contact details.
 */
using System;

namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Service enquiry of a customer who contacted us before placing an order.
    /// </summary>
    public class ServiceOrderCustomerAlreadyContactedUs
    {
        public int Id { get; set; }
        public string Make { get; set; }
        public string ProductType { get; set; }
        public string Model { get; set; }
        public bool FallDamage { get; set; }
        public bool WaterDamage { get; set; }
        /// <summary>
        /// Defects and SelectedServices are single strings, unlike the list in Repair.Defects, so
        /// several entries share one text.
        /// </summary>
        public string Defects { get; set; }
        public string SelectedServices { get; set; }
        public string Comment { get; set; }
        public string DeviceHistory { get; set; }
        public string CustomerName { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// DateContacted is not nullable and is DateTime.MinValue until set.
        /// </summary>
        public DateTime DateContacted { get; set; }
    }
}
