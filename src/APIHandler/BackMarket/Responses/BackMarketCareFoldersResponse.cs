/*
 * Maps one page of the paged care-folder listing; Next and Previous carry the neighbouring page
 * references as plain strings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Responses
{
    public class BackMarketCareFoldersResponse
    {
        /// <summary>
        /// Anzahl aller Vorgänge
        /// </summary>
        [JsonProperty("count")]
        public int Count { get; set; }
        /// <summary>
        /// Verweist auf nächste Seite
        /// </summary>
        [JsonProperty("next")]
        public string Next { get; set; }
        /// <summary>
        /// Verweist auf vorherige Seite
        /// </summary>
        [JsonProperty("previous")]
        public string Previous { get; set; }
        /// <summary>
        /// Holds only this page's folders, so Results.Count can be smaller than Count, which covers
        /// all folders.
        /// </summary>
        [JsonProperty("results")]
        public List<BackMarketCareFolder> Results { get; set; }
    }
}
