/*
 * Reads the results array of an order query into a list of BackMarketOrder exposed as Orders.
 */
using EigenbelegToolAlpha.Objects.BackMarketAPI;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Responses
{
    public class OrdersResponse
    {
        [JsonProperty("results")]
        public List<BackMarketOrder> Orders { get; set; }
    }

}
