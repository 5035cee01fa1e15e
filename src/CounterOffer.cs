/*
 * Holds a counter-offer's integer price, comment, reason strings and raw file contents as byte
 * arrays.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha
{
    public class CounterOffer
    {
        public int Price { get; set; }
        public string Comment { get; set; }
        public List<string> Reasons { get; set; }
        public List<byte[]> Files { get; set; }
    }
}
