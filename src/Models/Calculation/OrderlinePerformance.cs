/*
 * Holds the figures for one orderline's performance: order date and reference, purchase and sales
 * prices with fees, profit, margin, a cost breakdown and cycle counts, plus the linked Device and
 * Order. It only carries values; nothing here computes Profit, Marge or CostsTotal, so the code
 * that fills it must keep them consistent.
 */
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Models.Calculation
{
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
        public double PurchasePrice { get; set; }
        public double PurchasePriceFees { get; set; }
        public double PurchasePriceWithFees { get; set; }
        public double SalesPrice { get; set; }
        public int SalesCycle { get; set; }
        public int ProcessingCycle { get; set; }
        public Objects.Device Device { get; set; }
        public Objects.Order Order { get; set; }
    }
}
