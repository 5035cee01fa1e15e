/*
 * A single static array of tablet model names, handed out by the brand/model lookup.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails.Models
{
    /// <summary>
    ///     The possible models of an apple tablet
    /// </summary>
    public class AppleIPadCatalog
    {
        /// <summary>
        /// This is the very array returned for the matching brand and product type, not a copy, so
        /// changes made through any reference are seen everywhere. Entries are display strings, and
        /// one embeds an escaped inch quote.
        /// </summary>
        public static string[] ipadModels = new string[]
        {
            "iPad 1. Generation",
            "iPad 2. Generation",
            "iPad 3. Generation",
            "iPad 4. Generation",
            "iPad 5. Generation",
            "iPad 6. Generation",
            "iPad 7. Generation",
            "iPad 8. Generation",
            "iPad 10.2\" (2021) Wi-Fi",
            "iPad 10. Generation",
            "iPad Air 1. Generation",
            "iPad Air 2. Generation",
            "iPad Air 3. Generation",
            "iPad Air 4. Generation",
            "iPad Air 5. Generation",
            "iPad Mini 1. Generation",
            "iPad Mini 2. Generation",
            "iPad Mini 3. Generation",
            "iPad Mini 4. Generation",
            "iPad Mini 5. Generation",
            "iPad Mini 6. Generation",
            "iPad Pro 9.7",
            "iPad Pro 10.5",
            "iPad Pro 11 1. Generation",
            "iPad Pro 11 2. Generation",
            "iPad Pro 11 3. Generation",
            "iPad Pro 12.9 1. Generation",
            "iPad Pro 12.9 2. Generation",
            "iPad Pro 12.9 3. Generation",
            "iPad Pro 12.9 4. Generation",
            "iPad Pro 12.9 5. Generation",
            "iPad Pro 12.9 6. Generation"
        };
    }
}
