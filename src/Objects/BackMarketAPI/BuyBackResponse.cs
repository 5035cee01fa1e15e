/*
 * Only the paging fields of a buyback list response. No result items are held.
 */
namespace EigenbelegToolAlpha.Objects.BackMarketAPI
{
    public class BuyBackResponse
    {
        public int Count { get; set; }
        public string Next { get; set; }
        public string Previous { get; set; }
    }
}
