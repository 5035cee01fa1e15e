namespace EigenbelegToolAlpha.APIHandler.Ebay.Models
{
    /// <summary>
    /// One sale of an item in the eBay Trading GetItemTransactions response (TransactionArray/Transaction).
    /// </summary>
    public class EbayTransaction
    {
    }
}
