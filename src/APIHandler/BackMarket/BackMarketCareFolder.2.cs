/*
 * Maps a Back Market care folder JSON object onto typed properties through Newtonsoft attribute
 * names, and also defines a separate name-and-bytes pair for file content.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.BackMarket {
    public class BackMarketCareFolder {
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("client")]
        public int Client { get; set; }
        [JsonProperty("merchant")]
        public int Merchant { get; set; }
        [JsonProperty("orderline")]
        public int Orderline { get; set; }
        /// <summary>
        /// Unlike date_closed, these three dates have no null handling, so they rely on the JSON
        /// always carrying a value.
        /// </summary>
        [JsonProperty("date_creation")]
        public DateTime DateCreation { get; set; }
        [JsonProperty("date_modification")]
        public DateTime DateModification { get; set; }
        [JsonProperty("date_last_message")]
        public DateTime DateLastMessage { get; set; }
        /// <summary>
        /// DateTime is not nullable, so a null date_closed is ignored and leaves the default;
        /// an absent key leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("date_closed", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime DateClosed { get; set; }
        [JsonProperty("state")]
        public int State { get; set; }
        [JsonProperty("lines")]
        public List<int> Lines { get; set; }
        [JsonProperty("country_code")]
        public string CountryCode { get; set; }
        [JsonProperty("backcare")]
        public bool Backcare { get; set; }

    }

    /// <summary>
    /// Has no JSON attributes; it only pairs a file name with its raw bytes in memory.
    /// </summary>
    public class FileStructure {
        public string Name { get; set; }
        public byte[] Content { get; set; }
    }
}
