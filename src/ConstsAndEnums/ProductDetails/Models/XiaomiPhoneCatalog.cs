/*
 * Smartphone model names served through the brand/model lookup, as one shared static array.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails.Models
{
    public class XiaomiPhoneCatalog
    {
        /// <summary>
        /// Several names sit on each source line and the group comments are not data, so the result
        /// is one flat array in listed order. Each entry repeats the brand prefix, and callers must
        /// match the full string.
        /// </summary>
        public static string[] possibleValues = new string[] 
        {
            // Xiaomi-Flaggschiffe
            "Xiaomi Mi 11", "Xiaomi Mi 11 Pro", "Xiaomi Mi 11 Ultra", "Xiaomi Mi 11 Lite", "Xiaomi Mi 11X",
            "Xiaomi Mi 10", "Xiaomi Mi 10 Pro", "Xiaomi Mi 10 Ultra", "Xiaomi Mi 10 Lite",
            "Xiaomi Mi 10T", "Xiaomi Mi 10T Pro", "Xiaomi Mi 10T Lite",
            "Xiaomi Mi 9", "Xiaomi Mi 9 Pro", "Xiaomi Mi 9 SE",
            "Xiaomi Mi 9T", "Xiaomi Mi 9T Pro",

            // Redmi Serie
            "Xiaomi Redmi Note 11", "Xiaomi Redmi Note 11 Pro", "Xiaomi Redmi Note 11S", "Xiaomi Redmi Note 11T",
            "Xiaomi 11T", "Xiaomi 11T Pro",
            "Xiaomi Redmi Note 10", "Xiaomi Redmi Note 10 Pro", "Xiaomi Redmi Note 10S", "Xiaomi Redmi Note 10 5G",
            "Xiaomi Redmi 9", "Xiaomi Redmi 9T", "Xiaomi Redmi 9A", "Xiaomi Redmi 9C",
            "Xiaomi Redmi 8", "Xiaomi Redmi 8A",
            "Xiaomi Redmi 7", "Xiaomi Redmi 7A",

            // POCO-Marke (entstanden aus Xiaomi-Modellen)
            "Xiaomi POCO F3", "Xiaomi POCO X3 Pro", "Xiaomi POCO X3 NFC",
            "Xiaomi POCO M4 Pro", "Xiaomi POCO M3", "Xiaomi POCO M3 Pro",
            "Xiaomi POCO C3", "Xiaomi POCO C31",

            // Xiaomi Gaming-Smartphones (Black Shark Serie)
            "Xiaomi Black Shark 4", "Xiaomi Black Shark 4 Pro", "Xiaomi Black Shark 3", "Xiaomi Black Shark 3 Pro"
        };
    }
}
