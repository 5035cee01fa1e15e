/*
 * Describes for Json.NET the JSON shape of an order and everything nested in it. BillBeeOrder is
 * the root: it holds lists of OrderItem (each with a Product and OrderItemAttribute entries),
 * ShippingIdItem, Comment, Payment and HistoryEvent, plus AddressN, Seller, Buyer and CustomerN
 * objects, and CustomerN reuses ContactInfo. Every property has a JsonProperty attribute naming
 * its JSON key, so a C# property can be renamed without changing the wire format as long as the
 * attribute string stays the same. No type here holds logic or shared state.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Objects.BillBeeAPI
{
    public class ShippingIdItem
    {
        [JsonProperty("ShippingId")]
        public string ShippingId { get; set; }

        [JsonProperty("OrderId")]
        public string OrderId { get; set; }

        [JsonProperty("Comment")]
        public string Comment { get; set; }

        /// <summary>
        /// This is a long, so provider ids beyond the Int32 range still deserialize. Because long
        /// is not nullable, a JSON null here makes deserialization throw.
        /// </summary>
        [JsonProperty("ShippingProviderId")]
        public long ShippingProviderId { get; set; }

        [JsonProperty("ShippingProviderProductId")]
        public long ShippingProviderProductId { get; set; }

        /// <summary>
        /// A missing CarrierId key leaves 0, which cannot be told apart from a real value of 0.
        /// </summary>
        [JsonProperty("CarrierId")]
        public int CarrierId { get; set; }

        [JsonProperty("ShipmentType")]
        public int ShipmentType { get; set; }
    }

    public class Comment
    {
        [JsonProperty("Id")]
        public int Id { get; set; }

        [JsonProperty("FromCustomer")]
        public bool FromCustomer { get; set; }

        [JsonProperty("Text")]
        public string Text { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }

        /// <summary>
        /// This is a non-nullable DateTime, so an absent key leaves DateTime.MinValue and a JSON
        /// null fails deserialization. The string date members of BillBeeOrder, by contrast, accept
        /// both.
        /// </summary>
        [JsonProperty("Created")]
        public DateTime Created { get; set; }
    }

    /// <summary>
    /// Every address part is a string, including HouseNumber and Zip, so values such as "12a" or
    /// "01067" keep their letters and leading zeros.
    /// </summary>
    public class AddressN
    {
        [JsonProperty("BillbeeId")]
        public long BillbeeId { get; set; }

        [JsonProperty("FirstName")]
        public string FirstName { get; set; }

        [JsonProperty("LastName")]
        public string LastName { get; set; }

        [JsonProperty("Company")]
        public string Company { get; set; }

        [JsonProperty("NameAddition")]
        public string NameAddition { get; set; }

        [JsonProperty("Street")]
        public string Street { get; set; }

        [JsonProperty("HouseNumber")]
        public string HouseNumber { get; set; }

        [JsonProperty("Zip")]
        public string Zip { get; set; }

        [JsonProperty("City")]
        public string City { get; set; }

        [JsonProperty("CountryISO2")]
        public string CountryISO2 { get; set; }

        [JsonProperty("Country")]
        public string Country { get; set; }

        [JsonProperty("Line2")]
        public string Line2 { get; set; }

        [JsonProperty("Email")]
        public string Email { get; set; }

        [JsonProperty("State")]
        public string State { get; set; }

        [JsonProperty("Phone")]
        public string Phone { get; set; }
    }

    /// <summary>
    /// IsDefaultImage and Position are non-nullable, so an image object missing either key reads as
    /// false or 0 rather than as unknown.
    /// </summary>
    public class ProductImage
    {
        [JsonProperty("Url")]
        public string Url { get; set; }

        [JsonProperty("IsDefaultImage")]
        public bool IsDefaultImage { get; set; }

        [JsonProperty("Position")]
        public int Position { get; set; }

        [JsonProperty("ExternalId")]
        public string ExternalId { get; set; }
    }

    /// <summary>
    /// Id is a string here, while OrderItem.BillbeeId is a long. Weight, Type and IsDigital are
    /// nullable, so both a JSON null and an absent key leave null, and callers should test HasValue
    /// before use.
    /// </summary>
    public class Product
    {
        [JsonProperty("Title")]
        public string Title { get; set; }

        [JsonProperty("SKU")]
        public string SKU { get; set; }

        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("Weight")]
        public int? Weight { get; set; }

        [JsonProperty("Type")]
        public int? Type { get; set; }

        [JsonProperty("IsDigital")]
        public bool? IsDigital { get; set; }
    }

    /// <summary>
    /// Price is a non-nullable double, so an attribute without a price key reads as 0, and a null
    /// price fails deserialization.
    /// </summary>
    public class OrderItemAttribute
    {
        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("Value")]
        public string Value { get; set; }

        [JsonProperty("Price")]
        public double Price { get; set; }
    }

    /// <summary>
    /// One line of an order. TotalPrice, TaxAmount, Discount and UnrebatedTotalPrice are kept
    /// exactly as received. Nothing here derives one from another, so any check that they agree
    /// must be done by the caller.
    /// </summary>
    public class OrderItem
    {
        [JsonProperty("BillbeeId")]
        public long BillbeeId { get; set; }

        [JsonProperty("TransactionId")]
        public string TransactionId { get; set; }

        [JsonProperty("Product")]
        public Product Product { get; set; }

        /// <summary>
        /// This is a double, so a fractional quantity such as 0.5 deserializes without losing the
        /// fraction. A cast to int truncates, so 2.7 becomes 2.
        /// </summary>
        [JsonProperty("Quantity")]
        public double Quantity { get; set; }

        /// <summary>
        /// Amounts are doubles, so sums can pick up binary rounding: 0.1 + 0.2 yields
        /// 0.30000000000000004. Round to cents before comparing totals.
        /// </summary>
        [JsonProperty("TotalPrice")]
        public double TotalPrice { get; set; }

        [JsonProperty("TaxAmount")]
        public double TaxAmount { get; set; }

        [JsonProperty("TaxIndex")]
        public int TaxIndex { get; set; }

        [JsonProperty("Discount")]
        public double Discount { get; set; }

        /// <summary>
        /// A missing key leaves the list null rather than empty, so check for null before
        /// iterating.
        /// </summary>
        [JsonProperty("Attributes")]
        public List<OrderItemAttribute> Attributes { get; set; }

        [JsonProperty("GetPriceFromArticleIfAny")]
        public bool GetPriceFromArticleIfAny { get; set; }

        [JsonProperty("IsCoupon")]
        public bool IsCoupon { get; set; }

        [JsonProperty("ShippingProfileId")]
        public string ShippingProfileId { get; set; }

        [JsonProperty("DontAdjustStock")]
        public bool DontAdjustStock { get; set; }

        [JsonProperty("UnrebatedTotalPrice")]
        public double UnrebatedTotalPrice { get; set; }

        [JsonProperty("SerialNumber")]
        public string SerialNumber { get; set; }

        [JsonProperty("InvoiceSKU")]
        public string InvoiceSKU { get; set; }
    }

    /// <summary>
    /// Holds the fields of one order party. Buyer inherits every property and its JsonProperty
    /// attribute from this class, so both types read the same set of JSON keys.
    /// </summary>
    public class Seller
    {
        [JsonProperty("Platform")]
        public string Platform { get; set; }

        [JsonProperty("BillbeeShopName")]
        public string BillbeeShopName { get; set; }

        [JsonProperty("BillbeeShopId")]
        public long BillbeeShopId { get; set; }

        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("Nick")]
        public string Nick { get; set; }

        [JsonProperty("FirstName")]
        public string FirstName { get; set; }

        [JsonProperty("LastName")]
        public string LastName { get; set; }

        [JsonProperty("Email")]
        public string Email { get; set; }
    }

    /// <summary>
    /// Adds no members, but as its own type it keeps a plain Seller instance from being assigned to
    /// BillBeeOrder.Buyer, while a Buyer can still stand wherever a Seller is expected.
    /// </summary>
    public class Buyer : Seller
    {
    }

    /// <summary>
    /// Id is a non-nullable long, unlike most numeric members of this class, so a customer object
    /// with a null Id fails deserialization. Every Default… member and each MetaData entry reuse
    /// ContactInfo, and MetaData stays null when its key is absent.
    /// </summary>
    public class CustomerN
    {
        [JsonProperty("Id")]
        public long Id { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("Email")]
        public string Email { get; set; }

        [JsonProperty("Tel1")]
        public string Tel1 { get; set; }

        [JsonProperty("Tel2")]
        public string Tel2 { get; set; }

        [JsonProperty("Number")]
        public int? Number { get; set; }

        [JsonProperty("PriceGroupId")]
        public int? PriceGroupId { get; set; }

        [JsonProperty("LanguageId")]
        public int? LanguageId { get; set; }

        [JsonProperty("DefaultMailAddress")]
        public ContactInfo DefaultMailAddress { get; set; }

        [JsonProperty("DefaultCommercialMailAddress")]
        public ContactInfo DefaultCommercialMailAddress { get; set; }

        [JsonProperty("DefaultStatusUpdatesMailAddress")]
        public ContactInfo DefaultStatusUpdatesMailAddress { get; set; }

        [JsonProperty("DefaultPhone1")]
        public ContactInfo DefaultPhone1 { get; set; }

        [JsonProperty("DefaultPhone2")]
        public ContactInfo DefaultPhone2 { get; set; }

        [JsonProperty("DefaultFax")]
        public ContactInfo DefaultFax { get; set; }

        [JsonProperty("VatId")]
        public string VatId { get; set; }

        [JsonProperty("Type")]
        public int? Type { get; set; }

        [JsonProperty("MetaData")]
        public List<ContactInfo> MetaData { get; set; }

        /// <summary>
        /// ArchivedAt and RestoredAt are nullable, so an absent or null value stays null instead of
        /// becoming DateTime.MinValue.
        /// </summary>
        [JsonProperty("ArchivedAt")]
        public DateTime? ArchivedAt { get; set; }

        [JsonProperty("RestoredAt")]
        public DateTime? RestoredAt { get; set; }
    }

    /// <summary>
    /// Value is text whichever CustomerN member holds the entry. Id and TypeId are nullable, so
    /// entries lacking them still deserialize.
    /// </summary>
    public class ContactInfo
    {
        [JsonProperty("Id")]
        public int? Id { get; set; }

        [JsonProperty("TypeId")]
        public int? TypeId { get; set; }

        [JsonProperty("SubType")]
        public string SubType { get; set; }

        [JsonProperty("Value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// PayDate is the only non-nullable member, so a payment with a null PayDate fails
    /// deserialization, while one without the key reads as DateTime.MinValue. PayValue is a double?
    /// and stays null when absent.
    /// </summary>
    public class Payment
    {
        [JsonProperty("BillbeeId")]
        public long? BillbeeId { get; set; }

        [JsonProperty("TransactionId")]
        public string TransactionId { get; set; }

        [JsonProperty("PayDate")]
        public DateTime PayDate { get; set; }

        [JsonProperty("PaymentType")]
        public int? PaymentType { get; set; }

        [JsonProperty("SourceTechnology")]
        public string SourceTechnology { get; set; }

        [JsonProperty("SourceText")]
        public string SourceText { get; set; }

        [JsonProperty("PayValue")]
        public double? PayValue { get; set; }

        [JsonProperty("Purpose")]
        public string Purpose { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Created and TypeId are non-nullable, so a history entry carrying null for either one fails
    /// deserialization, and a missing key reads as DateTime.MinValue or 0.
    /// </summary>
    public class HistoryEvent
    {
        [JsonProperty("Created")]
        public DateTime Created { get; set; }

        [JsonProperty("EventTypeName")]
        public string EventTypeName { get; set; }

        [JsonProperty("Text")]
        public string Text { get; set; }

        [JsonProperty("EmployeeName")]
        public string EmployeeName { get; set; }

        [JsonProperty("TypeId")]
        public int TypeId { get; set; }
    }

    /// <summary>
    /// Root of the order JSON. CreatedAt, ShippedAt, ConfirmedAt and PayedAt are strings, so this
    /// type never converts them to DateTime; callers parse them as needed, and a null stays null.
    /// </summary>
    public class BillBeeOrder
    {
        [JsonProperty("CreatedAt")]
        public string CreatedAt { get; set; }

        [JsonProperty("ShippingIds")]
        public List<ShippingIdItem> ShippingIds { get; set; }

        [JsonProperty("AcceptLossOfReturnRight")]
        public bool AcceptLossOfReturnRight { get; set; }

        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("OrderNumber")]
        public string OrderNumber { get; set; }

        /// <summary>
        /// State and VatMode are plain ints with no enum here, and a missing key reads as 0.
        /// </summary>
        [JsonProperty("State")]
        public int State { get; set; }

        [JsonProperty("VatMode")]
        public int VatMode { get; set; }

        [JsonProperty("ShippedAt")]
        public string ShippedAt { get; set; }

        [JsonProperty("ConfirmedAt")]
        public string ConfirmedAt { get; set; }

        [JsonProperty("PayedAt")]
        public string PayedAt { get; set; }

        [JsonProperty("SellerComment")]
        public string SellerComment { get; set; }

        [JsonProperty("Comments")]
        public List<Comment> Comments { get; set; }

        [JsonProperty("InvoiceAddress")]
        public AddressN InvoiceAddress { get; set; }

        [JsonProperty("ShippingAddress")]
        public AddressN ShippingAddress { get; set; }

        [JsonProperty("PaymentMethod")]
        public int? PaymentMethod { get; set; }

        /// <summary>
        /// ShippingCost, TotalCost and AdjustmentCost are non-nullable doubles, while PaidAmount is
        /// a double?. No member relates them, so TotalCost, for example, is read as given and not
        /// summed from OrderItems.
        /// </summary>
        [JsonProperty("ShippingCost")]
        public double ShippingCost { get; set; }

        [JsonProperty("TotalCost")]
        public double TotalCost { get; set; }

        [JsonProperty("AdjustmentCost")]
        public double AdjustmentCost { get; set; }

        [JsonProperty("AdjustmentReason")]
        public string AdjustmentReason { get; set; }

        [JsonProperty("OrderItems")]
        public List<OrderItem> OrderItems { get; set; }

        [JsonProperty("Currency")]
        public string Currency { get; set; }

        [JsonProperty("Seller")]
        public Seller Seller { get; set; }

        [JsonProperty("Buyer")]
        public Buyer Buyer { get; set; }

        [JsonProperty("TaxRate1")]
        public double TaxRate1 { get; set; }

        [JsonProperty("TaxRate2")]
        public double TaxRate2 { get; set; }

        /// <summary>
        /// BillBeeOrderId is a long while BillBeeParentOrderId is an int?, so a parent id above
        /// 2147483647 fails to convert, and a null or absent parent id leaves null.
        /// </summary>
        [JsonProperty("BillBeeOrderId")]
        public long BillBeeOrderId { get; set; }

        [JsonProperty("BillBeeParentOrderId")]
        public int? BillBeeParentOrderId { get; set; }

        [JsonProperty("VatId")]
        public string VatId { get; set; }

        /// <summary>
        /// Tags, OrderItems, Payments, History and the other lists here are null, not empty, when
        /// their key is missing.
        /// </summary>
        [JsonProperty("Tags")]
        public List<string> Tags { get; set; }

        [JsonProperty("ShipWeightKg")]
        public double? ShipWeightKg { get; set; }

        [JsonProperty("LanguageCode")]
        public string LanguageCode { get; set; }

        [JsonProperty("PaidAmount")]
        public double? PaidAmount { get; set; }

        [JsonProperty("ShippingProfileId")]
        public string ShippingProfileId { get; set; }

        /// <summary>
        /// ShippingProviderId is an int? here but a long on ShippingIdItem, so a value that fits
        /// the long may not fit this member when copied across.
        /// </summary>
        [JsonProperty("ShippingProviderId")]
        public int? ShippingProviderId { get; set; }

        [JsonProperty("ShippingProviderProductId")]
        public int? ShippingProviderProductId { get; set; }

        [JsonProperty("ShippingProviderName")]
        public string ShippingProviderName { get; set; }

        [JsonProperty("ShippingProviderProductName")]
        public string ShippingProviderProductName { get; set; }

        [JsonProperty("ShippingProfileName")]
        public string ShippingProfileName { get; set; }

        [JsonProperty("PaymentInstruction")]
        public string PaymentInstruction { get; set; }

        [JsonProperty("IsCancelationFor")]
        public string IsCancelationFor { get; set; }

        [JsonProperty("PaymentTransactionId")]
        public string PaymentTransactionId { get; set; }

        [JsonProperty("DistributionCenter")]
        public string DistributionCenter { get; set; }

        [JsonProperty("DeliverySourceCountryCode")]
        public string DeliverySourceCountryCode { get; set; }

        [JsonProperty("CustomInvoiceNote")]
        public string CustomInvoiceNote { get; set; }

        [JsonProperty("CustomerNumber")]
        public string CustomerNumber { get; set; }

        [JsonProperty("PaymentReference")]
        public string PaymentReference { get; set; }

        /// <summary>
        /// Elements are untyped: with Json.NET, object entries arrive as JObject and plain values
        /// as primitives, so check the runtime type before casting.
        /// </summary>
        [JsonProperty("ShippingServices")]
        public List<object> ShippingServices { get; set; }

        [JsonProperty("Customer")]
        public CustomerN Customer { get; set; }

        [JsonProperty("History")]
        public List<HistoryEvent> History { get; set; }

        [JsonProperty("Payments")]
        public List<Payment> Payments { get; set; }

        [JsonProperty("ApiAccountName")]
        public string ApiAccountName { get; set; }

        [JsonProperty("MerchantVatId")]
        public string MerchantVatId { get; set; }

        [JsonProperty("CustomerVatId")]
        public string CustomerVatId { get; set; }

        /// <summary>
        /// Nullable, so it has three states: true, false, or null when the key is absent or null.
        /// </summary>
        [JsonProperty("IsFromBillbeeApi")]
        public bool? IsFromBillbeeApi { get; set; }

        [JsonProperty("WebUrl")]
        public string WebUrl { get; set; }
    }
}
