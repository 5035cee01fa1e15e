/*
 * Holds one competitor entry of a buyback listing; Newtonsoft.Json maps each snake_case JSON key
 * onto its property through the JsonProperty attributes.
 */
using EigenbelegToolAlpha.APIs;
namespace EigenbelegToolAlpha.APIHandler.BackMarket
{
    public class BuyBackCompetitors
    {
        [Newtonsoft.Json.JsonProperty("listing_id")]
        public string ListingId { get; set; }

        [Newtonsoft.Json.JsonProperty("product_id")]
        public string ProductId { get; set; }

        [Newtonsoft.Json.JsonProperty("market")]
        public string Market { get; set; }

        [Newtonsoft.Json.JsonProperty("price")]
        public PriceInfo Price { get; set; }

        /// <summary>
        /// Shares the PriceInfo shape with Price, so both amounts are read alike.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("price_to_win")]
        public PriceInfo PriceToWin { get; set; }

        /// <summary>
        /// Stays false when the key is absent from the JSON.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("is_winning")]
        public bool IsWinning { get; set; }
    }


}
