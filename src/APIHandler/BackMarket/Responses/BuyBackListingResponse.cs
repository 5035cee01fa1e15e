/*
 * Maps one page of buy-back listings; Next holds the reference to the following page as a string.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Responses
{
    public class BuyBackListingResponse
    {
        [JsonProperty("results")]
        public List<BuyBackListing> Results { get; set; }
        [JsonProperty("next")]
        public string Next { get; set; }
    }
}
