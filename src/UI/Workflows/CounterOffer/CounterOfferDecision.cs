/*
 * Holds one repair's counter-offer result: the order's purchase grade and price beside the
 * recalculated downrank grade and price, plus whether a counter offer is advised.
 */
using EigenbelegToolAlpha.ConstsAndEnums;

namespace EigenbelegToolAlpha.UI.Workflows.CounterOffer
{
    public class CounterOfferDecision
    {
        public int RepairId { get; set; }
        public string OrderId { get; set; }
        public BuyBackGradeDefinition.Grade PurchaseGrade { get; set; }
        public BuyBackGradeDefinition.Grade DownrankGrade { get; set; }
        public decimal PurchasePrice { get; set; }
        public decimal DownrankPrice { get; set; }
        public bool IsCounterOffer { get; set; }
    }
}
