/*
 * Holds the fixed list of two product brand names.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails
{
    public class ProductBrands
    {
        public static string[] possibleValues = new string[] { "Prio", "Markenlos" };
    }
}
