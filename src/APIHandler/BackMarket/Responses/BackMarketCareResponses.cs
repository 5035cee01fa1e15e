/*
 * Envelope types for Back Market API replies: each wraps the JSON "results" array in a typed list,
 * and the care folder, message and listing envelopes also keep the paging links. Listing prices
 * and buyback orders are filled by Newtonsoft through these attribute names.
 */
using EigenbelegToolAlpha.Objects.BackMarketAPI;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Responses {
    public class BuyBackListing {
        [JsonProperty("id")]
        public string ListingId { get; set; }          // Listing-ID

        [JsonProperty("productId")]
        public string ProductId { get; set; }          // Produkt-ID

        [JsonProperty("aestheticGradeCode")]
        public string AestheticGradeCode { get; set; } // Zusatzbeschreibung

        [JsonProperty("sku")]
        public string Sku { get; set; }                // SKU

        [JsonProperty("prices")]
        public Dictionary<string, PriceInfo> Prices { get; set; } // Preise

        [JsonProperty("markets")]
        public string[] Markets { get; set; }          // Länder, in denen das Produkt gelistet ist
    }

    /// <summary>
    /// Within this namespace, PriceInfo resolves to this class rather than the identically shaped
    /// one in the parent namespace.
    /// </summary>
    public class PriceInfo {
        [JsonProperty("amount")]
        public string Amount { get; set; }    // Preis als String

        [JsonProperty("currency")]
        public string Currency { get; set; }  // Währung
    }

    public class BackMarketCareFoldersResponse {
        [JsonProperty("count")]
        public int Count { get; set; }
        [JsonProperty("next")]
        public string Next { get; set; }
        [JsonProperty("previous")]
        public string Previous { get; set; }
        [JsonProperty("results")]
        public List<BackMarketCareFolder> Results { get; set; }
    }

    public class BuyBackCompetitorsResponse {
        /// <summary>
        /// Competitor results are read into the same BuyBackListing shape as the listing response.
        /// </summary>
        [JsonProperty("results")]
        public List<BuyBackListing> Results { get; set; }  // Liste der Listings  
    }

    public class BuyBackListingResponse {
        /// <summary>
        /// Die Liste der "Buybacks" oder auch "Verkaufskonditionen"
        /// </summary>
        [JsonProperty("results")]
        public List<BuyBackListing> Results { get; set; }
        /// <summary>
        /// Die URL zu den nächsten Ergebnissen, die gebraucht werden, um für mehr Konditionen anfragen zu können.
        /// </summary>
        [JsonProperty("next")]
        public string Next { get; set; }

    }

    /// <summary>
    /// Has no JsonProperty attributes, so Newtonsoft matches the keys count, next, previous and
    /// results to these names case-insensitively.
    /// </summary>
    public class BuyBackOrderMessagesResponse {
        public int Count { get; set; }
        public string Next { get; set; }
        public string Previous { get; set; }
        public List<BuyBackMessage> Results { get; set; }
    }

    public class BuyBackOrdersResponse {
        [JsonProperty("results")]
        public List<Objects.BuyBackOrderNew> Orders { get; set; }
    }

    public class OrdersResponse {
        [JsonProperty("results")]
        public List<Objects.BackMarketAPI.BackMarketOrder> Orders { get; set; }
    }

    public class ShipmentsReponse {
        [JsonProperty("results")]
        public List<BackMarketShipment> Shipments { get; set; }
    }
}
