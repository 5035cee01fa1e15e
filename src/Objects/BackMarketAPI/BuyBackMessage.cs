/*
 * One buyback message with its body, author and attachments. The date is kept as raw text.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Objects.BackMarketAPI
{
    public class BuyBackMessage
    {
        public string Body { get; set; }
        public string Date { get; set; }
        public List<string> Attachments { get; set; }
        public string Author { get; set; }
    }
}
