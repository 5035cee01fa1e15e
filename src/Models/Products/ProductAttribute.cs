/*
 * One Identifier/Value attribute pair attached to a product through ProductId.
 */
namespace EigenbelegToolAlpha.Models.Products
{
    public class ProductAttribute
    {
        public int Id { get; set; }
        public string Identifier { get; set; }
        public string Value { get; set; }
        public int ProductId { get; set; }
    }
}
