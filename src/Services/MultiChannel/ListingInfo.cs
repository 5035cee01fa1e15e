/*
 * Plain data pair linking a SKU to a listing identifier.
 */
namespace EigenbelegToolAlpha.Services.MultiChannel
{
    public class ListingInfo
    {
        public string SKU { get; set; }
        public string ListingId { get; set; }
    }
}
