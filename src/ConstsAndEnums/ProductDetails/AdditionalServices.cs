/*
 * Holds the four additional service names as a shared static array.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails
{
    public class AdditionalServices
    {
        public static string[] values = { "Akkutausch", "Sonderfall", "Datenrettung", "Datenübertragung" };
    }
}
