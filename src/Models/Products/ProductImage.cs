/*
 * A product image held as raw bytes and a hosting link, with a Position number within its product.
 */
namespace EigenbelegToolAlpha.Models.Products
{
    public class ProductImage
    {
        public int Id { get; set; }
        public byte[] Data { get; set; }
        public string HostingLink { get; set; }
        public int Position { get; set; }
        public int ProductId { get; set; }
    }
}
