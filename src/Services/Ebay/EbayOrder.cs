namespace EigenbelegToolAlpha.Services.Ebay
{
    /// <summary>
    /// One order row of an eBay order export as CSVReader reads it: the article's SKU and the quantity sold.
    /// </summary>
    public class EbayOrder
    {
        public string SKU { get; set; }
        public int Quantity { get; set; }
    }
}
