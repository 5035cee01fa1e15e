/*
 * Carries a refund amount, an order line key and a refund type as settable properties.
 */
namespace EigenbelegToolAlpha.APIHandler.BackMarket.Models
{
    public class BackMarketRefundRequest
    {
        public decimal amount { get; set; }
        public int orderline_pk { get; set; }
        public int refund_type { get; set; }
    }
}
