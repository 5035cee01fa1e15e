namespace EigenbelegToolAlpha.APIHandler.Ebay
{
    /// <summary>
    /// The eBay message folder (Inbox, Sent, ...) that an EbayMessage lies in.
    /// </summary>
    public class Folder
    {
    }
}
