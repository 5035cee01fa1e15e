/*
 * Json.NET models for Kaufland order data: an order with its order units, each unit's buyer,
 * addresses and product, and two unit shapes. One unit shape names its product and the other
 * carries a status instead. Property names map to snake_case keys through JsonProperty. Timestamps
 * stay as raw ISO strings for callers to parse, and money is decimal so amounts keep exact cents.
 * Value-type properties stay 0 or false when a key is absent, while a JSON null for them makes
 * Json.NET throw.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.Kaufland.Models
{
    public class KauflandOrder
    {
        [JsonProperty("id_order")]
        public string IdOrder { get; set; }

        /// <summary>
        /// Kept as the ISO text, so converting it to DateTime is left to the caller, unlike the
        /// ticket models, which parse their dates while deserializing.
        /// </summary>
        [JsonProperty("ts_created_iso")]
        public string TsCreatedIso { get; set; }

        [JsonProperty("is_marketplace_deemed_supplier")]
        public bool IsMarketplaceDeemedSupplier { get; set; }

        /// <summary>
        /// This count comes from the API, and nothing here ties it to the length of OrderUnits.
        /// </summary>
        [JsonProperty("order_units_count")]
        public int OrderUnitsCount { get; set; }

        [JsonProperty("ts_units_updated_iso")]
        public string TsUnitsUpdatedIso { get; set; }

        [JsonProperty("storefront")]
        public string Storefront { get; set; }

        [JsonProperty("fulfillment_type")]
        public string FulfillmentType { get; set; }

        /// <summary>
        /// Without a JsonProperty attribute, Json.NET binds this only by its own name, matching
        /// case-insensitively. It starts as an empty list, so a reply without that key leaves an
        /// empty list rather than null. When the key is present, Json.NET adds the items to this
        /// existing list.
        /// </summary>
        public List<KauflandOrderUnit> OrderUnits { get; set; } = new List<KauflandOrderUnit>();
    }

    /// <summary>
    /// One line of an order, which repeats id_order and storefront so that each unit carries its
    /// parent order key on its own.
    /// </summary>
    public class KauflandOrderUnit
    {
        [JsonProperty("id_order_unit")]
        public long IdOrderUnit { get; set; }

        [JsonProperty("id_order")]
        public string IdOrder { get; set; }

        [JsonProperty("ts_created_iso")]
        public string TsCreatedIso { get; set; }

        [JsonProperty("is_marketplace_deemed_supplier")]
        public bool IsMarketplaceDeemedSupplier { get; set; }

        [JsonProperty("ts_updated_iso")]
        public string TsUpdatedIso { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Price, revenue and shipping values are decimal, so a JSON number such as 19.99 keeps its
        /// exact cents, and a JSON null here makes deserialization throw.
        /// </summary>
        [JsonProperty("price")]
        public decimal Price { get; set; }

        [JsonProperty("id_offer")]
        public string IdOffer { get; set; }

        [JsonProperty("revenue_gross")]
        public decimal RevenueGross { get; set; }

        [JsonProperty("revenue_net")]
        public decimal RevenueNet { get; set; }

        [JsonProperty("note")]
        public string Note { get; set; }

        [JsonProperty("unit_condition")]
        public string UnitCondition { get; set; }

        [JsonProperty("storefront")]
        public string Storefront { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }

        /// <summary>
        /// Minimum and maximum delivery time as integers. Both stay 0 if their keys are absent,
        /// which reads the same as a zero-day range.
        /// </summary>
        [JsonProperty("delivery_time_min")]
        public int DeliveryTimeMin { get; set; }

        [JsonProperty("delivery_time_max")]
        public int DeliveryTimeMax { get; set; }

        [JsonProperty("delivery_time_expires_iso")]
        public string DeliveryTimeExpiresIso { get; set; }

        [JsonProperty("order_received_timestamp_iso")]
        public string OrderReceivedTimestampIso { get; set; }

        [JsonProperty("shipping_rate")]
        public decimal ShippingRate { get; set; }

        [JsonProperty("cancel_reason")]
        public string CancelReason { get; set; }

        [JsonProperty("fulfillment_type")]
        public string FulfillmentType { get; set; }

        [JsonProperty("buyer")]
        public KauflandBuyer Buyer { get; set; }

        [JsonProperty("billing_address")]
        public KauflandBillingAddress BillingAddress { get; set; }

        [JsonProperty("shipping_address")]
        public KauflandShippingAddress ShippingAddress { get; set; }

        [JsonProperty("product")]
        public KauflandProduct Product { get; set; }

        /// <summary>
        /// Integer VAT value, so a fractional number in the JSON fails to bind.
        /// </summary>
        [JsonProperty("vat")]
        public int Vat { get; set; }
    }

    /// <summary>
    /// The buyer id is 64-bit, and the email may be null.
    /// </summary>
    public class KauflandBuyer
    {
        [JsonProperty("id_buyer")]
        public long IdBuyer { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
    }

    /// <summary>
    /// Billing and shipping addresses share the same keys but are separate classes, so a field
    /// added to one has to be added to the other to keep them aligned.
    /// </summary>
    public class KauflandBillingAddress
    {
        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        [JsonProperty("company_name")]
        public string CompanyName { get; set; }

        [JsonProperty("street")]
        public string Street { get; set; }

        /// <summary>
        /// The house number is text, so values such as 12a fit.
        /// </summary>
        [JsonProperty("house_number")]
        public string HouseNumber { get; set; }

        /// <summary>
        /// The postcode is text, which keeps leading zeros.
        /// </summary>
        [JsonProperty("postcode")]
        public string Postcode { get; set; }

        [JsonProperty("additional_field")]
        public string AdditionalField { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }
    }

    public class KauflandShippingAddress
    {
        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        [JsonProperty("company_name")]
        public string CompanyName { get; set; }

        [JsonProperty("street")]
        public string Street { get; set; }

        [JsonProperty("house_number")]
        public string HouseNumber { get; set; }

        [JsonProperty("postcode")]
        public string Postcode { get; set; }

        [JsonProperty("additional_field")]
        public string AdditionalField { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }
    }

    /// <summary>
    /// Product snapshot embedded in an order unit or in a ticket detail, with 64-bit ids.
    /// </summary>
    public class KauflandProduct
    {
        [JsonProperty("id_product")]
        public long IdProduct { get; set; }

        [JsonProperty("storefront")]
        public string Storefront { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// List of EAN strings that is null when the key is absent, so check it before iterating.
        /// </summary>
        [JsonProperty("eans")]
        public List<string> Eans { get; set; }

        [JsonProperty("id_category")]
        public long IdCategory { get; set; }

        [JsonProperty("main_picture")]
        public string MainPicture { get; set; }

        [JsonProperty("manufacturer")]
        public string Manufacturer { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("age_rating")]
        public double AgeRating { get; set; }

        [JsonProperty("is_valid")]
        public bool IsValid { get; set; }

        [JsonProperty("dangerous_goods_li_shipping")]
        public string DangerousGoodsLiShipping { get; set; }

        /// <summary>
        /// Reading matches keys case-insensitively, but serializing writes this exact spelling, so
        /// the capitalised suffix must stay as it is.
        /// </summary>
        [JsonProperty("danger_label_9A")]
        public string DangerLabel9A { get; set; }
    }

    /// <summary>
    /// Unit shape that identifies its product by ean, id_product and id_offer and states a
    /// condition, alongside its stock, price and handling settings.
    /// </summary>
    public class KauflandUnit
    {
        [JsonProperty("amount")]
        public int Amount { get; set; }

        [JsonProperty("handling_time")]
        public int HandlingTime { get; set; }

        [JsonProperty("listing_price")]
        public decimal ListingPrice { get; set; }

        [JsonProperty("minimum_price")]
        public decimal MinimumPrice { get; set; }

        [JsonProperty("note")]
        public string Note { get; set; }

        [JsonProperty("id_shipping_group")]
        public int IdShippingGroup { get; set; }

        [JsonProperty("id_warehouse")]
        public int IdWarehouse { get; set; }

        [JsonProperty("ean")]
        public string Ean { get; set; }

        [JsonProperty("id_product")]
        public int IdProduct { get; set; }

        [JsonProperty("id_offer")]
        public string IdOffer { get; set; }

        [JsonProperty("condition")]
        public string Condition { get; set; }

        [JsonProperty("vat_indicator")]
        public string VatIndicator { get; set; }
    }

    /// <summary>
    /// Patch shape with the same settings as KauflandUnit, but with status added and without the
    /// product identifiers. Its numeric fields are not nullable, so serializing with Json.NET
    /// defaults writes 0 for any left unset and null for unset strings.
    /// </summary>
    public class KauflandUnitPatch
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("amount")]
        public int Amount { get; set; }

        [JsonProperty("handling_time")]
        public int HandlingTime { get; set; }

        [JsonProperty("listing_price")]
        public decimal ListingPrice { get; set; }

        [JsonProperty("minimum_price")]
        public decimal MinimumPrice { get; set; }

        [JsonProperty("note")]
        public string Note { get; set; }

        [JsonProperty("id_shipping_group")]
        public int IdShippingGroup { get; set; }

        [JsonProperty("id_warehouse")]
        public int IdWarehouse { get; set; }

        [JsonProperty("vat_indicator")]
        public string VatIndicator { get; set; }
    }
}
