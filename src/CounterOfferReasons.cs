/*
 * Two-level reason lists: each CounterOfferReason has an id, a label and its own nested list of
 * Reason id/label pairs.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha
{
    public class CounterOfferReason
    {
        public string Id { get; set; }
        public string Label { get; set; }
        public List<Reason> Reasons { get; set; }
    }

    public class Reason
    {
        public string Id { get; set; }
        public string Label { get; set; }
    }
}
