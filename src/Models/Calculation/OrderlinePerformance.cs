using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Models.Calculation
{
    /// <summary>
    /// Per-order-line profitability; CostsTotal aggregates the entries in CostsDetailsList.
    /// </summary>
    public class OrderlinePerformance
    {
        public DateTime OrderDate { get; set; }
        public string ExternalOrderNo { get; set; }
        public double Einkaufspreis { get; set; }
        public double Verkaufspreis { get; set; }
        public double Profit { get; set; }
        public double Marge { get; set; }
        public double CostsTotal { get; set; }
        public List<OrderlinePerformanceCosts> CostsDetailsList { get; set; }
        public int OrderlineId { get; set; }
    }
}
