/*
 * Maps one reported issue of a claim as two strings, the customer's issue text and a tag.
 */
using Newtonsoft.Json;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Models
{
    public class BackMarketIssue
    {
        [JsonProperty("customerIssue")]
        public string CustomerIssue { get; set; }

        [JsonProperty("tag")]
        public string Tag { get; set; }
    }

}
