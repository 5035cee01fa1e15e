/*
 * Models the JSON body of an order query as a list of orders.
 */
using EigenbelegToolAlpha;
using EigenbelegToolAlpha.Objects.BackMarketAPI;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Responses
{
    public class OrderResponse
    {
        /// <summary>
        /// Orders stays null when the JSON has no "results" key.
        /// </summary>
        [JsonProperty("results")]
        public List<BackMarketOrder> Orders { get; set; }
    }
}
