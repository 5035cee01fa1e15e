/*
 * Holds one stock entry: its SKU, category, price and quantity.
 */
namespace EigenbelegToolAlpha.Objects
{
    public class Inventory
    {
        public int Id { get; set; }
        public int Quantity { get; set; }
        public string SKU { get; set; }
        public string Category { get; set; }
        public decimal Price { get; set; }
    }
}
