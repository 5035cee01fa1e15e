/*
 * Three independent flags: marketplace fulfillment, invoice creation and mail sending.
 */
namespace EigenbelegToolAlpha.Services.Rest
{
    public class FulfillmentStatus
    {
        public bool IsMarketplaceFulfilled { get; set; }
        public bool IsInvoiceCreated { get; set; }
        public bool IsMailSent { get; set; }
    }
}
