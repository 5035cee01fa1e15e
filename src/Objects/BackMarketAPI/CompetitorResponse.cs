/*
 * Json.NET models for competitor pricing data from the Back Market API, in two shapes.
 * BackboxCompetitor reads amounts as double through PriceDetails and also carries the market.
 * CompetitorResponse reads amounts as strings through MonetaryAmount. JsonProperty attributes map
 * the snake_case JSON names onto the properties.
 */
using Newtonsoft.Json;

namespace EigenbelegToolAlpha.Objects.BackMarketAPI
{
    // Represents the root object containing competitor details
    public class BackboxCompetitor
    {
        /// <summary>
        /// Unlike CompetitorResponse, amounts here deserialize to double instead of string.
        /// </summary>
        [JsonProperty("listing_id")]
        public string ListingId { get; set; }

        [JsonProperty("product_id")]
        public string ProductId { get; set; }

        [JsonProperty("price")]
        public PriceDetails Price { get; set; }

        [JsonProperty("min_price")]
        public PriceDetails MinPrice { get; set; }

        [JsonProperty("price_to_win")]
        public PriceDetails PriceToWin { get; set; }

        [JsonProperty("winner_price")]
        public PriceDetails WinnerPrice { get; set; }

        /// <summary>
        /// If is_winning is absent, IsWinning stays false, because Json.NET leaves missing
        /// properties at their default.
        /// </summary>
        [JsonProperty("is_winning")]
        public bool IsWinning { get; set; }

        [JsonProperty("market")]
        public string Market { get; set; }
    }

    // Represents price details including amount and currency
    public class PriceDetails
    {
        [JsonProperty("amount")]
        public double Amount { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }
    }

    /// <summary>
    /// String-typed amount, used where the API's amount values are read as text.
    /// </summary>
    public class MonetaryAmount
    {
        /// <summary>
        /// There are no JsonProperty attributes here, so Json.NET matches "amount" and "currency"
        /// by property name, ignoring case.
        /// </summary>
        public string Amount { get; set; }
        public string Currency { get; set; }
    }

    /// <summary>
    /// Competitor view with string amounts; it carries no market field, unlike BackboxCompetitor.
    /// </summary>
    public class CompetitorResponse
    {
        [JsonProperty("is_winning")]
        public bool IsWinning { get; set; }
        [JsonProperty("listing_id")]
        public string ListingId { get; set; }
        [JsonProperty("min_price")]
        public MonetaryAmount MinPrice { get; set; }
        /// <summary>
        /// A price object missing from the JSON leaves its property null, so callers must check it
        /// before reading Amount.
        /// </summary>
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
