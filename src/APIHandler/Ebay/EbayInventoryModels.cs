/*
 * Plain data classes that carry eBay Sell Inventory API data: an inventory item with its product,
 * condition and available quantity, and an offer that sets marketplace, price, policies and
 * category for one SKU. Property names are in lower camel case so they match eBay's JSON field
 * names directly. EbayOffersResponse is the internal wrapper for a list of offers.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.Ebay
{
    /// <summary>
    /// Sell Inventory API inventory item (PUT inventory_item/{sku}); the names are eBay's JSON names.
    /// </summary>
    public class EbayInventoryItem
    {
        /// <summary>
        /// The product part of the item: title, brand, identifiers, item specifics and image links.
        /// </summary>
        public EbayProduct product { get; set; }
        public string condition { get; set; }
        public Availability availability { get; set; }
        public string locale { get; set; }
    }

    public class EbayProduct
    {
        public string title { get; set; }
        public string brand { get; set; }
        public string mpn { get; set; }
        /// <summary>
        /// A list, so one product can carry several EAN codes.
        /// </summary>
        public List<string> ean { get; set; }
        /// <summary>
        /// Item specifics: each aspect name maps to a list of values, for example "Marke" to a
        /// one-element list.
        /// </summary>
        public Dictionary<string, List<string>> aspects { get; set; }
        public List<string> imageUrls { get; set; }
    }

    public class Availability
    {
        public ShipToLocationAvailability shipToLocationAvailability { get; set; }
    }

    public class ShipToLocationAvailability
    {
        /// <summary>
        /// The number of units that can be sold, nested two levels deep in the item's JSON.
        /// </summary>
        public int quantity { get; set; }
    }

    /// <summary>
    /// Sell Inventory API offer; Listing (listingId) is filled by eBay once the offer is published.
    /// </summary>
    public class EbayOffer
    {
        /// <summary>
        /// Null while the offer is being created; eBay assigns the id.
        /// </summary>
        public string offerId { get; set; }
        public string sku { get; set; }
        public string marketplaceId { get; set; }
        public string format { get; set; }
        public int availableQuantity { get; set; }
        /// <summary>
        /// Each id names a policy set up beforehand in the seller account.
        /// </summary>
        public OfferListingPolicy listingPolicies { get; set; }
        public OfferPricingSummary pricingSummary { get; set; }
        public string merchantLocationKey { get; set; }
        public string categoryId { get; set; }
        public List<string> storeCategoryNames { get; set; }
        public string listingDescription { get; set; }
        public Listing Listing { get; set; }
    }

    public class OfferListingPolicy
    {
        public string fulfillmentPolicyId { get; set; }
        public string paymentPolicyId { get; set; }
        public string returnPolicyId { get; set; }
    }

    public class OfferPricingSummary
    {
        public OfferAmount price { get; set; }
    }

    public class OfferAmount
    {
        public string currency { get; set; }
        /// <summary>
        /// The amount is kept as text, for example "19.99", to match eBay's JSON.
        /// </summary>
        public string value { get; set; }
    }

    /// <summary>
    /// Wrapper that matches an answer which lists several offers under "offers".
    /// </summary>
    internal class EbayOffersResponse
    {
        public List<EbayOffer> offers { get; set; }
    }

    /// <summary>
    /// eBay shop categories of the accessories (leaf category ids of ebay.de).
    /// </summary>
    public static class EbayCategoryIds
    {
        public const string Schutzhüllen = "20349";
        public const string Schutzgläser = "58540";
        public const string KabelUndAdapter = "123417";
    }
}
