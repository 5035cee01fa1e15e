using System;

namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Repair service order of a walk-in customer.
    /// </summary>
    public class ServiceOrder
    {
        public int Id { get; set; }
        public string PIN { get; set; }
        public DateTime DateCreated { get; set; }
        public string Service { get; set; }
        public decimal ServiceCost { get; set; }
        public string CustomerAcquisitionChannel { get; set; }
    }
}
