/*
 * Holds one eBay message as plain data; Newtonsoft.Json binds each property to the JSON key of the
 * same name when reading or writing it.
 */
using Newtonsoft.Json;


namespace EigenbelegToolAlpha.APIHandler.Ebay
{
    public class EbayMessage
    {
        [JsonProperty("MessageID")]
        public string MessageID { get; set; }
        [JsonProperty("Sender")]
        public string Sender { get; set; }
        [JsonProperty("RecipientUserID")]
        public string RecipientUserID { get; set; }
        [JsonProperty("Subject")]
        public string Subject { get; set; }
        /// <summary>
        /// The date stays a string, so reading the JSON neither parses nor checks its format.
        /// </summary>
        [JsonProperty("ReceiveDate")]
        public string ReceiveDate { get; set; }
        [JsonProperty("MessageType")]
        public string MessageType { get; set; }
        [JsonProperty("Replied")]
        public bool Replied { get; set; }
        [JsonProperty("Text")]
        public string Text { get; set; }
        [JsonProperty("Content")]
        public string Content { get; set; }
        /// <summary>
        /// Read as a nested Folder object rather than a plain string.
        /// </summary>
        [JsonProperty("Folder")]
        public Folder Folder { get; set; }
    }
}
