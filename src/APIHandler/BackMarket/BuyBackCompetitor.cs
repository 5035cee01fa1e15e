/*
 * Maps one competitor entry for a buy-back listing: listing and product ids as strings, the
 * market, the current price, the price needed to win and whether it is winning.
 */
using Newtonsoft.Json;

namespace EigenbelegToolAlpha.APIHandler.BackMarket
{
    public class BuyBackCompetitor
    {
        [JsonProperty("listing_id")]
        public string ListingId { get; set; }

        [JsonProperty("product_id")]
        public string ProductId { get; set; }

        [JsonProperty("market")]
        public string Market { get; set; }

        /// <summary>
        /// Resolves to the PriceInfo in this namespace, not the same-shaped one under Responses.
        /// </summary>
        [JsonProperty("price")]
        public PriceInfo Price { get; set; }

        [JsonProperty("price_to_win")]
        public PriceInfo PriceToWin { get; set; }

        [JsonProperty("is_winning")]
        public bool IsWinning { get; set; }
    }

}
