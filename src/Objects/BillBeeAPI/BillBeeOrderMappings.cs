/*
 * Plain property classes for an order, its shipments and its line items. None of them carries a
 * JSON attribute, so Json.NET matches incoming keys to property names case-insensitively.
 * BillBeeOrderOLD holds shipments in the nested ShipmentInfo array and items as BillBeeOrderItem
 * entries, and each item carries a BillBeeProduct.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Objects.BillBeeAPI
{
    public class BillBeeOrderOLD
    {
        public double TotalCost { get; set; }
        public string ExternalOrderId { get; set; }
        public string ApiAccountName { get; set; }
        /// <summary>
        /// This is an array, not a list, so its length is fixed once it is filled, and adding a
        /// shipment means building a new array.
        /// </summary>
        public ShipmentInfo[] ShippingIds { get; set; }
        public List<BillBeeOrderItem> BillBeeOrderItems { get; set; }

        public class ShipmentInfo
        {
            public long BillbeeId { get; set; }
            public string ShippingId { get; set; }
            public string Shipper { get; set; }
            public DateTime Created { get; set; }
            public string TrackingUrl { get; set; }
            public long ShippingProviderId { get; set; }
            public long ShippingProviderProductId { get; set; }
            public int ShippingCarrier { get; set; }
            public int ShipmentType { get; set; }
        }
    }

    public class BillBeeOrderItem
    {
        public int BillbeeId { get; set; }
        public object TransactionId { get; set; }
        public BillBeeProduct Product { get; set; }
        public double Quantity { get; set; }
        public double TotalPrice { get; set; }
        public double TaxAmount { get; set; }
        public int TaxIndex { get; set; }
        public double Discount { get; set; }
        public List<object> Attributes { get; set; }
        public bool GetPriceFromArticleIfAny { get; set; }
        public bool IsCoupon { get; set; }
        public object ShippingProfileId { get; set; }
        public bool DontAdjustStock { get; set; }
        public double UnrebatedTotalPrice { get; set; }
        public object SerialNumber { get; set; }
        public object InvoiceSKU { get; set; }
    }

    /// <summary>
    /// Every member is typed object, so it takes whatever the JSON holds. With Json.NET, nested
    /// objects and arrays arrive as JObject or JArray, and numbers arrive as long or double, so
    /// callers must check the runtime type before casting.
    /// </summary>
    public class BillBeeProduct
    {
        public object OldId { get; set; }
        public object Id { get; set; }
        public string Title { get; set; }
        public object Weight { get; set; }
        public object SKU { get; set; }
        public object SkuOrId { get; set; }
        public object IsDigital { get; set; }
        public object Images { get; set; }
        public object EAN { get; set; }
        public object PlatformData { get; set; }
        public object TARICCode { get; set; }
        public object CountryOfOrigin { get; set; }
        public object BillbeeId { get; set; }
        public object Type { get; set; }
    }
}
