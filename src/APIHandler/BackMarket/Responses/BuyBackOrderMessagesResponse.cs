/*
 * Holds one page of buy-back order messages. Without JsonProperty attributes, Newtonsoft matches
 * count, next, previous and results to these properties by name, ignoring case.
 */
using Newtonsoft.Json;
using EigenbelegToolAlpha.Objects.BackMarketAPI;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Responses
{
    public class BuyBackOrderMessagesResponse
    {
        public int Count { get; set; }
        public string Next { get; set; }
        public string Previous { get; set; }
        public List<BuyBackMessage> Results { get; set; }
    }

}
