/*
 * Plain data holder for one buy-back offer, identified by ProductID, ListingId and SKU and graded
 * with the BuyBackGradeDefinition.Grade enum.
 */
using EigenbelegToolAlpha.ConstsAndEnums;

namespace EigenbelegToolAlpha.Objects.Calculation
{
    /// <summary>
    /// One BackMarket buy-back offer (purchase price) from the purchase-price sheet.
    /// </summary>
    public class Einkaufspreis
    {
        public BuyBackGradeDefinition.Grade GradeCode { get; set; }
        public double BuyboxPrice { get; set; }
        public double RawPurchasePrice { get; set; }
        public string Market { get; set; }
        public string ProductID { get; set; }
        public string Model { get; set; }
        /// <summary>
        /// Storage is a whole number, as in Ankaufbewertung.Storage, so the two can be compared
        /// directly.
        /// </summary>
        public int Storage { get; set; }
        public string ListingId { get; set; }
        public string SKU { get; set; }
    }
}
