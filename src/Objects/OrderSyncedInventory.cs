using System;

namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Shop order whose items were already deducted from stock.
    /// </summary>
    public class OrderSyncedInventory
    {
        public string OrderId { get; set; }
        public DateTime DateSynced { get; set; }
    }
}
