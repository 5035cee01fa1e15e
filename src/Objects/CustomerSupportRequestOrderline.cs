/*
 * Pairs an orderline id, kept as text, with its product title.
 */
using EigenbelegToolAlpha.DBInteraction;

namespace EigenbelegToolAlpha.Objects
{
    public class CustomerSupportRequestOrderline
    {
        public string OrderlineId { get; set; }
        public string ProductTitle { get; set; }
    }
}
