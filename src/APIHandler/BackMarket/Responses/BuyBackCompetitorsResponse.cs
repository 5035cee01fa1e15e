/*
 * Reads the results array of a competitor query, with each entry deserialized as a BuyBackListing.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Responses
{
    public class BuyBackCompetitorsResponse
    {
        [JsonProperty("results")]
        public List<BuyBackListing> Results { get; set; }
    }

}
