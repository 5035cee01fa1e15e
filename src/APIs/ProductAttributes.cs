/*
 * Plain data holder for a product's color, storage, model and make, with no logic of its own.
 */
namespace EigenbelegToolAlpha.APIs
{
    public class ProductAttributes
    {
        public string Color { get; set; }
        public int Storage { get; set; }
        public string Model { get; set; }
        public string Make { get; set; }
    }

}
