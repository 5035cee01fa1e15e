/*
 * The product-type strings accepted as the second key part of the brand/model lookup.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails
{
    public class ProductTypes
    {
        public static string[] possibleValues = new string[] { "Smartphone", "Tablet" };
    }
}
