/*
 * Newtonsoft.Json model classes map Back Market JSON onto C# objects. A message carries text,
 * metadata and a list of attachments. A care-folder orderline nests its order ID under "order" and
 * the product title under "snapshot" → "product". The refund request has no JsonProperty
 * attributes, so its snake_case property names are used directly as JSON keys.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Models
{
    public class BackMarketMessage
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("date_creation")]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.IsoDateTimeConverter))]
        public DateTime DateCreation { get; set; }

        [JsonProperty("attachments")]
        public List<BackMarketAttachment> Attachments { get; set; }

        [JsonProperty("initiator")]
        public string Initiator { get; set; }

        [JsonProperty("kind")]
        public string Kind { get; set; }

        [JsonProperty("is_informative")]
        public bool IsInformative { get; set; }
    }

    public class BackMarketAttachment
    {
        /// <summary>
        /// The JSON key "attachment" is read into Url.
        /// </summary>
        [JsonProperty("attachment")]
        public string Url { get; set; }

        [JsonProperty("date_creation")]
        public DateTime DateCreated { get; set; }
    }

    public class CareFolderOrderline
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// Reading the order ID takes two steps: Order.OrderId.
        /// </summary>
        [JsonProperty("order")]
        public CareFolderOrder Order { get; set; }

        /// <summary>
        /// Reading the product title takes three steps: Snapshot.Product.Name.
        /// </summary>
        [JsonProperty("snapshot")]
        public Snapshot Snapshot { get; set; }
    }

    public class CareFolderOrder
    {
        [JsonProperty("order_id")]
        public int OrderId { get; set; }
    }

    public class Snapshot
    {
        [JsonProperty("product")]
        public CareFolderProduct Product { get; set; }
    }

    public class CareFolderProduct
    {
        /// <summary>
        /// The JSON key "title" is read into Name.
        /// </summary>
        [JsonProperty("title")]
        public string Name { get; set; }
    }

    public class BackMarketRefundRequest
    {
        /// <summary>
        /// These names are written as shown, for example "orderline_pk".
        /// </summary>
        public decimal amount { get; set; }
        public int orderline_pk { get; set; }
        public int refund_type { get; set; }
    }
}
