/*
 * Maps an eBay GetItemTransactions XML reply onto a list of transactions for XmlSerializer.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using EigenbelegToolAlpha.APIHandler.Ebay.Models;

namespace EigenbelegToolAlpha.APIHandler.Ebay.Responses
{

    [XmlRoot("GetItemTransactionsResponse", Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class EbayGetItemTransactionsResponse
    {
        /// <summary>
        /// A missing TransactionArray wrapper leaves this null, and an empty wrapper yields an
        /// empty list.
        /// </summary>
        [XmlArray("TransactionArray")]
        [XmlArrayItem("Transaction")]
        public List<EbayTransaction> Transactions { get; set; }
    }
}
