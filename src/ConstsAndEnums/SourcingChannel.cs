/*
 * Names the four sourcing channels as static strings.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class SourcingChannel
    {
        public static string ebay = "Ebay";
        public static string backMarket = "BackMarket";
        public static string external = "Extern";
        public static string kleinanzeigen = "Kleinanzeigen";
        /// <summary>
        /// Stays below the four names because static initializers run in text order; placed above
        /// them, it would hold nulls.
        /// </summary>
        public static string[] all = { ebay, backMarket, kleinanzeigen, external };

    }
}
