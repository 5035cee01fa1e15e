/*
 * Object graph that XmlSerializer fills from an eBay GetMemberMessages reply. The root type binds
 * only an element named GetMemberMessagesResponse in the eBay namespace, and any other root makes
 * deserialization throw. The nested classes follow the element path from MemberMessage to
 * MemberMessageExchange, then to Item and Question. Each Item carries its listing times, its
 * seller and its current price, which is held as an amount with a currency attribute.
 */
using System;
using System.Xml.Serialization;

namespace EigenbelegToolAlpha.APIHandler.Ebay.Responses
{
    [XmlRoot("GetMemberMessagesResponse", Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class EbayGetMemberMessagesResponse
    {
        /// <summary>
        /// XmlElement on an array reads each MemberMessage element that sits directly under the
        /// root, with no wrapper element, and the array stays null if none appear.
        /// </summary>
        [XmlElement("MemberMessage")]
        public EbayMemberMessage[] MemberMessages { get; set; }
    }

    public class EbayMemberMessage
    {
        /// <summary>
        /// The same flat mapping applies here: each repeated MemberMessageExchange child becomes
        /// one entry.
        /// </summary>
        [XmlElement("MemberMessageExchange")]
        public EbayMemberMessageExchange[] Exchanges { get; set; }
    }

    public class EbayMemberMessageExchange
    {
        [XmlElement("Item")]
        public EbayItem Item { get; set; }

        [XmlElement("Question")]
        public EbayQuestion Question { get; set; }

        [XmlElement("MessageStatus")]
        public string MessageStatus { get; set; }

        /// <summary>
        /// Parsed as an xsd:dateTime value, and a missing element leaves DateTime.MinValue.
        /// </summary>
        [XmlElement("CreationDate")]
        public DateTime CreationDate { get; set; }

        [XmlElement("LastModifiedDate")]
        public DateTime LastModifiedDate { get; set; }
    }

    public class EbayItem
    {
        [XmlElement("ItemID")]
        public string ItemID { get; set; }

        [XmlElement("Title")]
        public string Title { get; set; }

        /// <summary>
        /// Must be an integer in the XML, and non-numeric text makes deserialization throw.
        /// </summary>
        [XmlElement("ConditionID")]
        public int ConditionId { get; set; }

        [XmlElement("ConditionDisplayName")]
        public string ConditionDisplayName { get; set; }

        [XmlElement("ListingDetails")]
        public EbayListingDetails ListingDetails { get; set; }

        [XmlElement("Seller")]
        public EbaySeller Seller { get; set; }

        [XmlElement("SellingStatus")]
        public EbaySellingStatus SellingStatus { get; set; }
    }

    public class EbayListingDetails
    {
        [XmlElement("StartTime")]
        public DateTime StartTime { get; set; }

        [XmlElement("EndTime")]
        public DateTime EndTime { get; set; }

        [XmlElement("ViewItemURL")]
        public string ViewItemURL { get; set; }
    }

    public class EbaySeller
    {
        [XmlElement("UserID")]
        public string UserID { get; set; }
    }

    public class EbaySellingStatus
    {
        [XmlElement("CurrentPrice")]
        public EbayAmount CurrentPrice { get; set; }
    }

    /// <summary>
    /// Price element whose currency sits in an attribute and whose amount is the element text. For
    /// example, a CurrentPrice element with currencyID EUR and text 19.99 gives Currency EUR and
    /// Value 19.99. The text is parsed independently of culture, so it needs a dot as the decimal
    /// separator.
    /// </summary>
    public class EbayAmount
    {
        [XmlAttribute("currencyID")]
        public string Currency { get; set; }

        [XmlText]
        public decimal Value { get; set; }
    }

    public class EbayQuestion
    {
        [XmlElement("MessageType")]
        public string MessageType { get; set; }

        [XmlElement("QuestionType")]
        public string QuestionType { get; set; }

        /// <summary>
        /// Read as xsd:boolean, so true, false, 1 and 0 are accepted.
        /// </summary>
        [XmlElement("DisplayToPublic")]
        public bool DisplayToPublic { get; set; }

        [XmlElement("SenderID")]
        public string SenderID { get; set; }

        [XmlElement("SenderEmail")]
        public string SenderEmail { get; set; }

        [XmlElement("RecipientID")]
        public string RecipientID { get; set; }

        [XmlElement("Subject")]
        public string Subject { get; set; }

        [XmlElement("Body")]
        public string Body { get; set; }

        [XmlElement("MessageID")]
        public string MessageID { get; set; }
    }
}
