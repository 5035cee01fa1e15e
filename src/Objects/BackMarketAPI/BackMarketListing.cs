/*
 * Models Back Market listings. BackMarketListing holds one listing with its list of Shipping
 * options. Listings is a page of results with a total Count and Next/Previous links. No property
 * has a name attribute, so any binding goes by the property names as they stand, such as
 * Max_Price.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Objects.BackMarketAPI
{
    public class BackMarketListing
    {
        public int BackmarketId { get; set; }
        public string Comment { get; set; }
        public string Currency { get; set; }
        public string Id { get; set; }
        public string ListingId { get; set; }
        /// <summary>
        /// Min, max and current prices are strings rather than numbers, so parse them before doing
        /// any arithmetic.
        /// </summary>
        public string Max_Price { get; set; }
        public string Min_Price { get; set; }
        public string Price { get; set; }
        public string ProductId { get; set; }
        public int PublicationState { get; set; }
        public int Quantity { get; set; }
        public List<Shipping> Shippings { get; set; }
        public string Sku { get; set; }
        public int State { get; set; }
        public string Grade { get; set; }
        public string Title { get; set; }
        public int WarrantyDelay { get; set; }
        public int StatusCode { get; set; }
    }

    public class Shipping
    {
        public string CountryCode { get; set; }
        public string Shipper { get; set; }
        public string ShipperDisplay { get; set; }
        public int ShippingDelay { get; set; }
        public string ShippingPrice { get; set; }
    }

    public class Listings
    {
        public int Count { get; set; }
        /// <summary>
        /// Next and Previous hold links to the next and previous result pages. An empty or null
        /// value marks the last or first page.
        /// </summary>
        public string Next { get; set; }
        public string Previous { get; set; }
        public List<BackMarketListing> Results { get; set; }
    }
}
