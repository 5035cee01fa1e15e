/*
 * Maps the full JSON of one care folder. What the listing gives as ids is expanded here into
 * nested objects: the client, claim lines with their issues, tiles, return labels, messages and
 * the order line.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Models
{
    public class BackMarketCareFolderDetail
    {
        [JsonProperty("backcare")]
        public bool BackCare { get; set; }

        [JsonProperty("client")]
        public BackMarketClient Client { get; set; }

        [JsonProperty("date_closed")]
        public DateTime? DateClosed { get; set; }

        /// <summary>
        /// Not nullable, unlike the other dates here, so a JSON null makes Newtonsoft throw, while
        /// a missing key leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("date_creation")]
        public DateTime DateCreation { get; set; }

        [JsonProperty("date_last_message")]
        public DateTime? DateLastMessage { get; set; }

        [JsonProperty("date_modificiation")]
        public DateTime DateModification { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// Same key as the listing's Lines, but read here as full claim objects instead of ids.
        /// </summary>
        [JsonProperty("lines")]
        public List<BackMarketClaim> Lines { get; set; }

        [JsonProperty("tiles")]
        public List<BackMarketTile> Tiles { get; set; }

        [JsonProperty("return_labels")]
        public List<BackMarketReturnLabel> ReturnLabels { get; set; }

        [JsonProperty("messages")]
        public List<BackMarketMessage> Messages { get; set; }

        [JsonProperty("orderline")]
        public CareFolderOrderline Orderline { get; set; }

        [JsonProperty("state")]
        public int State { get; set; }
    }
}
