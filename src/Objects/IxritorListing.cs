/*
 * Links an inventory entry, through InventoryId, to an identifier on a named sales channel.
 */
namespace EigenbelegToolAlpha.Objects
{
    public class IxritorListing
    {
        public int Id { get; set; }
        public string SalesChannel { get; set; }
        public string MarketplaceIdentifier { get; set; }
        public int InventoryId { get; set; }
    }
}
