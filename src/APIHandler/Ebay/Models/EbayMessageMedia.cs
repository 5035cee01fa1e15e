namespace EigenbelegToolAlpha.APIHandler.Ebay.Models
{
    /// <summary>
    /// One picture sent with an eBay member message (MessageMedia: MediaURL, MediaName).
    /// </summary>
    public class EbayMessageMedia
    {
        public string Url { get; set; }
        public string Name { get; set; }
    }
}
