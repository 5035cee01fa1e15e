/*
 * Maps one claim line of a care folder: its id, the reported issues, the chosen resolution and the
 * declared warranty state as raw strings, and a numeric state.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Models
{
    public class BackMarketClaim
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("issues")]
        public List<BackMarketIssue> Issues { get; set; }

        [JsonProperty("resolution_choice")]
        public string ResolutionChoice { get; set; }

        [JsonProperty("declared_warranty_state")]
        public string DeclaredWarrantyState { get; set; }

        [JsonProperty("state")]
        public int State { get; set; }
    }
}
