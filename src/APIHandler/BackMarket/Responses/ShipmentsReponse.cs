/*
 * Reads the results array of a shipment query into a list of BackMarketShipment exposed as
 * Shipments.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using EigenbelegToolAlpha.Objects.BackMarketAPI;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Responses
{
    public class ShipmentsReponse
    {
        [JsonProperty("results")]
        public List<BackMarketShipment> Shipments { get; set; }
    }

}
