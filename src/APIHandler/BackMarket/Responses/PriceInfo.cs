/*
 * Holds a price with amount and currency as strings; it is the Responses-namespace twin of the
 * PriceInfo one level up.
 */
using Newtonsoft.Json;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Responses
{
    public class PriceInfo
    {
        [JsonProperty("amount")]
        public string Amount { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }
    }
}
