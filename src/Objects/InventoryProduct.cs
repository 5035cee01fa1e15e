/*
 * Pairs a SKU with its target and actual stock counts.
 */
namespace EigenbelegToolAlpha.Objects
{
    public class InventoryProduct
    {
        public string SKU { get; set; }
        public int TargetStock { get; set; }
        public int ActualStock { get; set; }
    }
}
