using Newtonsoft.Json;

namespace EigenbelegToolAlpha.APIHandler.BackMarket {
    /// <summary>
    /// Konkurrenzprodukt
    /// </summary>
    public class BuyBackCompetitor {
        /// <summary>
        /// Exemplarische Antwort - die ListingId des erfolgreichen Konkurrenzproduktes
        /// </summary>
        [JsonProperty("listing_id")]
        public string ListingId { get; set; }
        /// <summary>
        /// Die produktId
        /// </summary>
        [JsonProperty("product_id")]
        public string ProductId { get; set; }
        /// <summary>
        /// Marketplace
        /// </summary>
        [JsonProperty("market")]
        public string Market { get; set; }
        /// <summary>
        /// Der Preiß des Konkurrenzproduktes, mit dem das Produkt angeboten wird 
        /// </summary>
        [JsonProperty("price")]
        public PriceInfo Price { get; set; }
        /// <summary>
        /// Second price of the competitor entry, kept as a string amount plus currency like Price;
        /// compare it with Price only after parsing Amount, since string order does not follow
        /// numeric order.
        /// </summary>
        [JsonProperty("price_to_win")]
        public PriceInfo PriceToWin { get; set; }
        /// <summary>
        /// Winning? true or false damit kann gearbeitet werden
        /// </summary>
        [JsonProperty("is_winning")]
        public bool IsWinning { get; set; }
    }
    /// <summary>
    /// Price oder Price_to_win, beispiel 48.50 | EUR 
    /// </summary>
    public class PriceInfo {
        /// <summary>
        /// Der Preiß des Produktes
        /// </summary>
        [JsonProperty("amount")]
        public string Amount { get; set; }
        /// <summary>
        /// EUR -> Euro    
        /// </summary>
        [JsonProperty("currency")]
        public string Currency { get; set; }
    }
}
