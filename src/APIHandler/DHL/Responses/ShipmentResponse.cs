/*
 * Maps the parcel API's answer to a shipment order: an overall Status block plus one Item per
 * shipment, holding its number, routing code, per-item status and label.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EigenbelegToolAlpha.APIHandler.DHL.Responses
{
    public class ShipmentOrderResponse
    {
        [JsonProperty("status")]
        public Status Status { get; set; }

        [JsonProperty("items")]
        public List<Item> Items { get; set; }
    }

    public class Status
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("statusCode")]
        public int StatusCode { get; set; }

        /// <summary>
        /// The JSON carries both statusCode and status, and both are kept; the second is exposed as
        /// StatusValue.
        /// </summary>
        [JsonProperty("status")]
        public int StatusValue { get; set; }

        [JsonProperty("instance")]
        public string Instance { get; set; }

        [JsonProperty("detail")]
        public string Detail { get; set; }
    }

    public class Item
    {
        [JsonProperty("shipmentNo")]
        public string ShipmentNo { get; set; }

        [JsonProperty("routingCode")]
        public string RoutingCode { get; set; }

        [JsonProperty("sstatus")]
        public StatusItem Status { get; set; }

        [JsonProperty("label")]
        public Label Label { get; set; }
    }

    /// <summary>
    /// Status der einzelnen "items"
    /// </summary>
    public class StatusItem
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }
    }

    /// <summary>
    /// Url and B64 are separate keys, so a caller checks which one is filled; B64 holds Base64 text
    /// that must be decoded to get the label bytes, and Format names its type.
    /// </summary>
    public class Label
    {
        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("format")]
        public string Format { get; set; }

        [JsonProperty("B64")]
        public string B64 { get; set; }
    }
}
