/*
 * Request body for marking eBay order line items as shipped, serialized by Newtonsoft.Json under
 * the explicit camel-case names in the JsonProperty attributes. One fulfillment can cover several
 * line items, and all of them share one shipped date, one carrier and one tracking number.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.Ebay
{
    /// <summary>
    /// Body of Sell Fulfillment createShippingFulfillment: the shipped line items with tracking number and carrier.
    /// </summary>
    public class EbayShippingFulfillment
    {
        [JsonProperty("lineItems")]
        public List<LineItemReference> LineItems { get; set; }

        [JsonProperty("shippedDate")]
        public DateTime ShippedDate { get; set; }

        [JsonProperty("shippingCarrierCode")]
        public string ShippingCarrierCode { get; set; }

        [JsonProperty("trackingNumber")]
        public string TrackingNumber { get; set; }
    }

    /// <summary>
    /// Points to one line item of the order and says how many of its units this shipment covers.
    /// </summary>
    public class LineItemReference
    {
        [JsonProperty("lineItemId")]
        public string LineItemId { get; set; }

        [JsonProperty("quantity")]
        public int Quantity { get; set; }
    }
}
