using Newtonsoft.Json;

namespace EigenbelegToolAlpha.Objects.BackMarketAPI
{
    public class CompetitorResponse
    {
        [JsonProperty("is_winning")]
        public bool IsWinning { get; set; }

        [JsonProperty("listing_id")]
        public string ListingId { get; set; }

        [JsonProperty("min_price")]
        public MonetaryAmount MinPrice { get; set; }

        [JsonProperty("price")]
        public MonetaryAmount Price { get; set; }

        [JsonProperty("price_to_win")]
        public MonetaryAmount PriceToWin { get; set; }

        [JsonProperty("product_id")]
        public string ProductId { get; set; }

        [JsonProperty("winner_price")]
        public MonetaryAmount WinnerPrice { get; set; }
    }
}
