/*
 * A counter-offer with a whole-number price, a comment, reasons and files as raw byte arrays.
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
