/*
 * Plain data holder for one listing row, with identifiers, a stock quantity, prices kept as
 * strings, a state, a currency and a country code; it has no behaviour.
 */
namespace EigenbelegToolAlpha.Services.SalesPriceFetching
{
    public class ImportListingObject
    {
        public string EAN { get; set; }
        public string ProductId { get; set; }
        public string SKU { get; set; }
        public int Quantity { get; set; }
        public string Price { get; set; }
        public string min_price { get; set; }
        public string State { get; set; }
        public string Currency { get; set; }
        public string CountryCode { get; set; }
    }
}
