/*
 * Wraps Qonto replies. OrganizationResponse holds one organization, and TransactionResponse holds
 * a page of transactions together with QontoMeta paging counts.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.Qonto.Responses
{
    public class OrganizationResponse
    {
        public QontoOrganization Organization { get; set; }
    }

    public class TransactionResponse
    {
        public List<QontoTransaction> Transactions { get; set; }
        [JsonProperty("meta")]
        public QontoMeta Meta { get; set; }
    }

    public class QontoMeta
    {
        [JsonProperty("current_page")]
        public int CurrentPage { get; set; }
        /// <summary>
        /// Nullable, so a JSON null for a page that does not exist is accepted, where a plain int
        /// would make deserialization throw.
        /// </summary>
        [JsonProperty("next_page")]
        public int? NextPage { get; set; }
        [JsonProperty("prev_page")]
        public int? PrevPage { get; set; }
        [JsonProperty("total_pages")]
        public int TotalPages { get; set; }
        [JsonProperty("total_count")]
        public int TotalCount { get; set; }
        /// <summary>
        /// Stays 100 only when the reply has no per_page key.
        /// </summary>
        [JsonProperty("per_page")]
        public int PerPage { get; set; } = 100;
    }
}
