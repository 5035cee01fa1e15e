using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.Ebay
{
    /// <summary>
    /// An order of the eBay Sell Fulfillment API (GET sell/fulfillment/v1/order). The JSON keys are
    /// camelCase; Json.NET matches them to these names without regard to case.
    /// </summary>
    public class EbayOrder
    {
        public string OrderId { get; set; }
        public EbayBuyer Buyer { get; set; }
        public EbayPricingSummary PricingSummary { get; set; }
        public List<LineItem> LineItems { get; set; }
        public List<FulfillmentStartInstruction> FulfillmentStartInstructions { get; set; }
        public EbayCancelStatus CancelStatus { get; set; }
    }

    public class EbayBuyer
    {
        public ExtendedContact BuyerRegistrationAddress { get; set; }
    }

    /// <summary>
    /// A name with address, phone and mail, as eBay gives it for the buyer and for the ship-to.
    /// </summary>
    public class ExtendedContact
    {
        public string FullName { get; set; }
        public ContactAddress ContactAddress { get; set; }
        public EbayPhone PrimaryPhone { get; set; }
        public string Email { get; set; }
    }

    public class ContactAddress
    {
        public string AddressLine1 { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
    }

    public class EbayPhone
    {
        public string PhoneNumber { get; set; }
    }

    public class EbayPricingSummary
    {
        public EbayOrderAmount Total { get; set; }
    }

    /// <summary>
    /// eBay sends amounts as strings with a decimal point, e.g. "19.99".
    /// </summary>
    public class EbayOrderAmount
    {
        public string Value { get; set; }
    }

    public class LineItem
    {
        public string LineItemId { get; set; }
        public string Title { get; set; }
        public string Sku { get; set; }
        public int Quantity { get; set; }
        public EbayOrderAmount LineItemCost { get; set; }
        public EbayOrderAmount DiscountedLineItemCost { get; set; }
    }

    public class FulfillmentStartInstruction
    {
        public ShippingStep ShippingStep { get; set; }
    }

    public class ShippingStep
    {
        public ExtendedContact ShipTo { get; set; }
    }

    /// <summary>
    /// CancelState is NONE_REQUESTED, IN_PROGRESS or CANCELED.
    /// </summary>
    public class EbayCancelStatus
    {
        public string CancelState { get; set; }
    }

    /// <summary>
    /// One page of GET sell/fulfillment/v1/order.
    /// </summary>
    public class EbayOrdersResponse
    {
        public int Total { get; set; }
        public List<EbayOrder> Orders { get; set; }
    }
}
