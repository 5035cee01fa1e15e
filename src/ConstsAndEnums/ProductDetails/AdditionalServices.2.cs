/*
 * Extra service labels, matched by exact string.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails
{
    public class AdditionalServices
    {
        public static string[] values = new string[] { "Akkutausch", "Sonderfall", "Datenrettung", "Datenübertragung" };
    }

}
