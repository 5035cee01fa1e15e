/*
 * Product catalog entry with descriptive texts, category and subcategory, brand, supplier, EAN, a
 * link, a shipping product name and the Id of an inventory row. PurchasePrice is decimal here,
 * unlike the double prices in OrderlinePerformance and PurchaseOrder.
 */
namespace EigenbelegToolAlpha.Models
{
    public class Product
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string ModelCompatibility { get; set; }
        public string Brand { get; set; }
        public string Supplier { get; set; }
        public string EAN { get; set; }
        public string ProductDescription { get; set; }
        public string ProductDescriptionShort { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
        public string Link { get; set; }
        public decimal PurchasePrice { get; set; }
        public string ShippingProduct { get; set; }
        public int InventoryId { get; set; }
    }
}
