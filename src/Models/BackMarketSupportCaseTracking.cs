/*
 * Stores an order line id together with the time it was marked as closed manually.
 */
using System;

namespace EigenbelegToolAlpha.Models
{
    public class BackMarketSupportCaseTracking
    {
        public int Id { get; set; }
        public string OrderlineId { get; set; }
        public DateTime ClosedManuallyAt { get; set; }
    }
}
