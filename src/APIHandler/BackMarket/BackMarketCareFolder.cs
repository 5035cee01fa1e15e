/*
 * Maps one entry of the paged care-folder listing from JSON through Newtonsoft. The client,
 * merchant and order line appear only as integer ids, and Lines holds plain ids rather than the
 * claim objects that BackMarketCareFolderDetail carries.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using EigenbelegToolAlpha.APIHandler.BackMarket.Models;
using EigenbelegToolAlpha.APIHandler.BackMarket.Responses;

namespace EigenbelegToolAlpha.APIHandler.BackMarket
{
    public class BackMarketCareFolder
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("client")]
        public int Client { get; set; }

        [JsonProperty("merchant")]
        public int Merchant { get; set; }

        [JsonProperty("orderline")]
        public int Orderline { get; set; }

        /// <summary>
        /// All four dates are nullable, so a missing or null JSON date leaves them null instead of
        /// failing deserialization.
        /// </summary>
        [JsonProperty("date_creation")]
        public DateTime? DateCreation { get; set; }

        [JsonProperty("date_modification")]
        public DateTime? DateModification { get; set; }

        [JsonProperty("date_last_message")]
        public DateTime? DateLastMessage { get; set; }

        [JsonProperty("date_closed")]
        public DateTime? DateClosed { get; set; }

        [JsonProperty("state")]
        public int State { get; set; }

        [JsonProperty("lines")]
        public List<int> Lines { get; set; }

        [JsonProperty("country_code")]
        public string CountryCode { get; set; }

        [JsonProperty("backcare")]
        public bool Backcare { get; set; }

        /// <summary>
        /// Has no JSON key attribute, so Newtonsoft fills it only from a key matching the property
        /// name; otherwise it stays null until a caller assigns the detail.
        /// </summary>
        public BackMarketCareFolderDetail Detail { get; set; }
    }

}
