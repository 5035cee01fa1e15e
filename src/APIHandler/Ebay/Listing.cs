/*
 * Minimal eBay listing record that holds only its identifier, as a string.
 */
namespace EigenbelegToolAlpha.APIHandler.Ebay
{
    public class Listing
    {
        public string listingId { get; set; }
    }
}
