/*
 * Reads the results array of a buy-back order query into a list exposed as Orders.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using EigenbelegToolAlpha.Objects;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Responses
{
    public class BuyBackOrdersResponse
    {
        [JsonProperty("results")]
        public List<BuyBackOrder> Orders { get; set; }
    }
}
