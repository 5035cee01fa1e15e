/*
 * Invoice payload: Invoice holds an Address, a list of LineItem entries each with a UnitPrice, a
 * TotalPrice, tax, payment and shipping conditions, and free text. No attributes rename members,
 * so serialized keys follow the property names unless the serializer settings change them.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Objects.LexOffice
{
    public class Invoice
    {
        public bool Archived { get; set; }
        /// <summary>
        /// VoucherDate is a string, so the caller supplies it already formatted, and nothing here
        /// checks the format.
        /// </summary>
        public string VoucherDate { get; set; }
        public Address Address { get; set; }
        public List<LineItem> LineItems { get; set; }
        public TotalPrice TotalPrice { get; set; }
        public TaxConditions TaxConditions { get; set; }
        public PaymentConditions PaymentConditions { get; set; }
        public ShippingConditions ShippingConditions { get; set; }
        public string Title { get; set; }
        public string Introduction { get; set; }
        public string Remark { get; set; }
    }

    public class Address
    {
        public string ContactId { get; set; }
        public string Name { get; set; }
        public string Supplement { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string CountryCode { get; set; }
    }

    public class LineItem
    {
        public string Type { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Quantity and DiscountPercentage are int?, so they can be left null for a line, but they
        /// hold only whole numbers, so 1.5 units cannot be stored.
        /// </summary>
        public int? Quantity { get; set; }
        public string UnitName { get; set; }
        public UnitPrice UnitPrice { get; set; }
        public int? DiscountPercentage { get; set; }
        public string Description { get; set; }
    }

    public class UnitPrice
    {
        public string Currency { get; set; }
        public decimal NetAmount { get; set; }
        public decimal GrossAmount { get; set; }
        /// <summary>
        /// This is an int, so rates such as 19 or 7 fit, but a fractional rate cannot be expressed.
        /// </summary>
        public int TaxRatePercentage { get; set; }
    }

    public class TotalPrice
    {
        public string Currency { get; set; }
        public decimal GrossAmount { get; set; }
    }

    public class TaxConditions
    {
        public string TaxType { get; set; }
        public string TaxTypeNote { get; set; }
    }

    public class PaymentConditions
    {
        public string PaymentTermLabel { get; set; }
        public int PaymentTermDuration { get; set; }
        public PaymentDiscountConditions PaymentDiscountConditions { get; set; }
    }

    public class PaymentDiscountConditions
    {
        public int DiscountPercentage { get; set; }
        public int DiscountRange { get; set; }
    }

    public class ShippingConditions
    {
        public string ShippingDate { get; set; }
        public string ShippingType { get; set; }
    }
}
