/*
 * XmlSerializer target for an eBay GetMyMessages reply that takes each Message item inside the
 * Messages wrapper, and the array stays null when the wrapper is missing.
 */
using EigenbelegToolAlpha.APIHandler.Ebay.Responses;
using System.Diagnostics.Eventing.Reader;
using System.Xml.Serialization;

namespace EigenbelegToolAlpha.APIHandler.Ebay.Responses
{
    [XmlRoot("GetMyMessagesResponse", Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class EbayGetMyMessagesResponse
    {
        [XmlArray("Messages")]
        [XmlArrayItem("Message")]
        public EbayMessage[] Messages { get; set; }
    }
}
