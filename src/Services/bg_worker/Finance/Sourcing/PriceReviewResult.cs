/*
 * Holds one row of the buyback price review: listing identity, current price, winning buybox
 * price, their difference and the suggested price.
 */
namespace EigenbelegToolAlpha.Services.bg_worker.Finance.Sourcing
{
    public class PriceReviewResult
    {
        public string ListingId { get; set; }
        public string Sku { get; set; }
        public string Title { get; set; }
        public decimal CurrentPrice { get; set; }
        public decimal PriceToWin { get; set; }
        public decimal Delta { get; set; }
        public decimal SuggestedPrice { get; set; }
    }
}
