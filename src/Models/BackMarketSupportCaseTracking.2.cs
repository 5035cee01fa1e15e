/*
 * Plain record of when an orderline's support case was closed manually.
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
