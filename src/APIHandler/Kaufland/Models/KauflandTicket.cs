/*
 * Json.NET models for Kaufland support tickets: a summary ticket, a detail ticket, and small types
 * for message authors and attached files. The detail ticket adds messages, order units, the
 * product and files to the summary fields. Unlike the order models, timestamps here are DateTime,
 * so Json.NET parses the ISO strings while reading. An unparsable timestamp value makes
 * deserialization throw.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.Kaufland.Models
{
    public class KauflandTicket
    {
        /// <summary>
        /// The ticket id is a string, while the order unit ids it lists are 64-bit numbers of the
        /// same type as KauflandOrderUnit.IdOrderUnit.
        /// </summary>
        [JsonProperty("id_ticket")]
        public string TicketId { get; set; }

        [JsonProperty("ids_order_units")]
        public List<long> OrderUnitIds { get; set; }

        [JsonProperty("id_buyer")]
        public int BuyerId { get; set; }

        /// <summary>
        /// A missing key leaves DateTime.MinValue rather than null, because DateTime is not
        /// nullable.
        /// </summary>
        [JsonProperty("ts_created_iso")]
        public DateTime CreatedAt { get; set; }

        [JsonProperty("ts_updated_iso")]
        public DateTime UpdatedAt { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; } // z.B. "merchant_action_required", "closed"

        [JsonProperty("open_reason")]
        public string OpenReason { get; set; } // z.B. "merchant_undefined"

        [JsonProperty("topic")]
        public string Topic { get; set; }

        [JsonProperty("is_seller_responsible")]
        public bool IsSellerResponsible { get; set; }

        [JsonProperty("fulfillment_type")]
        public string FulfillmentType { get; set; } // z.B. "fbs_ks"
    }
    /// <summary>
    /// Repeats every KauflandTicket field instead of inheriting from it, so a change to the ticket
    /// fields has to be made in both classes.
    /// </summary>
    public class KauflandTicketDetail
    {
        [JsonProperty("id_ticket")]
        public string TicketId { get; set; }

        [JsonProperty("ids_order_units")]
        public List<long> OrderUnitIds { get; set; }

        [JsonProperty("id_buyer")]
        public int BuyerId { get; set; }

        [JsonProperty("ts_created_iso")]
        public DateTime CreatedAt { get; set; }

        [JsonProperty("ts_updated_iso")]
        public DateTime UpdatedAt { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("open_reason")]
        public string OpenReason { get; set; }

        [JsonProperty("topic")]
        public string Topic { get; set; }

        [JsonProperty("is_seller_responsible")]
        public bool IsSellerResponsible { get; set; }

        [JsonProperty("fulfillment_type")]
        public string FulfillmentType { get; set; }

        [JsonProperty("messages")]
        public List<KauflandTicketMessage> Messages { get; set; }

        /// <summary>
        /// Reuses the order unit model, so its buyer, addresses and product come through with the
        /// same mapping as in orders.
        /// </summary>
        [JsonProperty("order_units")]
        public List<KauflandOrderUnit> OrderUnits { get; set; }

        [JsonProperty("product")]
        public KauflandProduct Product { get; set; }

        [JsonProperty("files")]
        public List<KauflandTicketFile> Files { get; set; }

        [JsonProperty("storefront")]
        public string Storefront { get; set; }
    }

    /// <summary>
    /// One ticket message, with the author's role and name held in a nested object.
    /// </summary>
    public class KauflandTicketMessage
    {
        [JsonProperty("id_ticket_message")]
        public int Id { get; set; }

        [JsonProperty("id_ticket")]
        public string TicketId { get; set; }

        [JsonProperty("author")]
        public KauflandTicketAuthor Author { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("ts_created_iso")]
        public DateTime CreatedAt { get; set; }
    }

    public class KauflandTicketAuthor
    {
        [JsonProperty("role")]
        public string Role { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public class KauflandTicketFile
    {
        [JsonProperty("filename")]
        public string Filename { get; set; }

        [JsonProperty("ts_created_iso")]
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// Location of the attached file as the API sent it, and nothing here fetches it.
        /// </summary>
        [JsonProperty("uri")]
        public string Uri { get; set; }
    }
}
