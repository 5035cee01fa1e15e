/*
 * Wraps the merchant object that a care folder's return label carries.
 */
using Newtonsoft.Json;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Models
{
    public class BackMarketReturnLabel
    {
        [JsonProperty("merchant")]
        public BackMarketMerchant Merchant { get; set; }
    }

}
