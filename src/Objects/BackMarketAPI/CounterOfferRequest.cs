/*
 * Carries a counter-offer: a whole-number price, a comment, reason strings and file contents as
 * raw bytes.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Objects.BackMarketAPI
{
    public class CounterOfferRequest
    {
        public int Price { get; set; }
        public string Comment { get; set; }
        public List<string> Reasons { get; set; }
        public List<byte[]> Files { get; set; }
    }
}
