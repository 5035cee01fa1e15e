/*
 * JSON request model pairing a profile string with a list of shipment entries, keyed by the
 * JsonProperty names.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler
{
    public class DHLShipmentOrder
    {
        [JsonProperty("profile")]
        public string Profile { get; set; }

        [JsonProperty("shipments")]
        public List<ShipmentOrderDetail> Shipments { get; set; }
    }
}
