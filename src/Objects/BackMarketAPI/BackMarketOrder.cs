/*
 * Maps Back Market order JSON onto C# types through Newtonsoft JsonProperty names. The API's
 * snake_case keys, such as order_id, map onto PascalCase properties. An order holds a shipping
 * address, a billing address and a list of OrderLine items. BackMarketShipment holds the label URL
 * and tracking number returned for a shipment.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EigenbelegToolAlpha.Objects.BackMarketAPI
{
    public class BackMarketOrder
    {
        [JsonProperty("order_id")]
        public int OrderId { get; set; }

        [JsonProperty("merchant_id")]
        public int MerchantId { get; set; }

        [JsonProperty("shipping_address")]
        public AddressBM ShippingAddress { get; set; }

        [JsonProperty("billing_address")]
        public AddressBM BillingAddress { get; set; }

        /// <summary>
        /// Prices are doubles here, unlike the decimal used in the analytics tables, so rounding
        /// can differ when the values are compared or stored.
        /// </summary>
        [JsonProperty("price")]
        public double Price { get; set; }

        [JsonProperty("shipping_price")]
        public double ShippingPrice { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }

        [JsonProperty("shipper")]
        public string Shipper { get; set; }

        [JsonProperty("tracking_number")]
        public string TrackingNumber { get; set; }

        [JsonProperty("tracking_url")]
        public string TrackingUrl { get; set; }

        /// <summary>
        /// DateCreation, DateModification and DatePayment are not nullable DateTime values, so a
        /// JSON null for any of them cannot be stored as null.
        /// </summary>
        [JsonProperty("date_creation")]
        public DateTime DateCreation { get; set; }

        [JsonProperty("date_modification")]
        public DateTime DateModification { get; set; }

        [JsonProperty("date_payment")]
        public DateTime DatePayment { get; set; }

        [JsonProperty("delivery_note")]
        public string DeliveryNote { get; set; }

        [JsonProperty("state")]
        public int State { get; set; }

        [JsonProperty("orderlines")]
        public List<OrderLine> Orderlines { get; set; }

        [JsonProperty("country_code")]
        public string CountryCode { get; set; }

        [JsonProperty("is_backship")]
        public bool IsBackShip { get; set; }
    }

    /// <summary>
    /// Address block shared by the shipping and billing addresses. Every field is a string,
    /// including the postal code and phone number.
    /// </summary>
    public class AddressBM
    {
        [JsonProperty("company")]
        public string Company { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        [JsonProperty("last_name_pronunciation")]
        public string LastNamePronunciation { get; set; }

        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("first_name_pronunciation")]
        public string FirstNamePronunciation { get; set; }

        [JsonProperty("street")]
        public string Street { get; set; }

        [JsonProperty("street2")]
        public string Street2 { get; set; }

        [JsonProperty("postal_code")]
        public string PostalCode { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
    }

    public class OrderLine
    {
        [JsonProperty("quantity")]
        public int Quantity { get; set; }

        [JsonProperty("product")]
        public string Product { get; set; }

        /// <summary>
        /// The JSON key "listing" is bound to the SKU property, so the listing value is read as the
        /// item's SKU.
        /// </summary>
        [JsonProperty("listing")]
        public string SKU { get; set; }

        [JsonProperty("price")]
        public double Price { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }

        [JsonProperty("state")]
        public int State { get; set; }

        /// <summary>
        /// Nullable so that an order line with no return keeps null instead of 0.
        /// </summary>
        [JsonProperty("return_reason")]
        public int? ReturnReason { get; set; }

        [JsonProperty("return_message")]
        public string ReturnMessage { get; set; }
    }
    /// <summary>
    /// Unlike the rest of this file, this type uses camelCase JSON keys.
    /// </summary>
    public class BackMarketShipment
    {
        [JsonProperty("labelUrl")]
        public string LabelURL { get; set; }

        [JsonProperty("trackingNumber")]
        public string Tracking { get; set; }
    }
}
