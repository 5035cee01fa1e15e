/*
 * Maps one buy-back listing, exposing the JSON id as ListingId, together with prices per key and
 * the markets it is offered on.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Responses
{
    public class BuyBackListing
    {
        [JsonProperty("id")]
        public string ListingId { get; set; }

        /// <summary>
        /// Typed as Guid, so a productId string that is not a valid GUID fails deserialization.
        /// </summary>
        [JsonProperty("productId")]
        public Guid ProductId { get; set; }

        [JsonProperty("aestheticGradeCode")]
        public string AestheticGradeCode { get; set; }

        [JsonProperty("sku")]
        public string Sku { get; set; }

        /// <summary>
        /// Resolves to the PriceInfo in the Responses namespace.
        /// </summary>
        [JsonProperty("prices")]
        public Dictionary<string, PriceInfo> Prices { get; set; }

        [JsonProperty("markets")]
        public string[] Markets { get; set; }
    }
}
