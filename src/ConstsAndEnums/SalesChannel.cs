namespace EigenbelegToolAlpha.ConstsAndEnums
{
    /// <summary>
    /// Values of Order.SalesChannel and IxritorListing.SalesChannel; the same texts as SourcingChannel.
    /// </summary>
    public class SalesChannel
    {
        public static string ebay = "Ebay";
        public static string backMarket = "BackMarket";
        public static string kaufland = "Kaufland";
        public static string external = "Extern";
        public static string[] all = { ebay, backMarket, kaufland, external };
    }
}
