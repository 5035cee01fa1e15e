/*
 * Holds the two brand values offered for selection as a static array.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails
{
    public class ProductBrands
    {
        public static string[] possibleValues = {"Prio", "Markenlos" };
    }
}
