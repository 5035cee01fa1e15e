/*
 * Maps one care-folder attachment from JSON; msg, group and sender are integer ids, and attachment
 * is kept as a string.
 */
using Newtonsoft.Json;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Models
{
    public class BackMarketCareFolderAttachment
    {
        [JsonProperty("msg")]
        public int Msg { get; set; }

        [JsonProperty("group")]
        public int Group { get; set; }

        [JsonProperty("sender")]
        public int Sender { get; set; }

        [JsonProperty("attachment")]
        public string Attachment { get; set; }
    }

}
