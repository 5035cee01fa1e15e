/*
 * Records whether the inventory item with a given SKU has been listed.
 */
namespace EigenbelegToolAlpha.Models
{
    public class InventoryNeedToBeListed
    {
        public int Id { get; set; }
        public string SKU { get; set; }
        public bool IsListed { get; set; }
    }
}
