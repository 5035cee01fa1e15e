/*
 * Plain data classes for buy-back orders. BuyBackOrderNew is the full order record, composed of
 * the customer, price, listing, return-address and suspend-reason classes below.
 * BuyBackOrderCashflow and BuyBackOrderOwnSystem are smaller order records. ReturnDataAnalytics
 * reads BuyBackOrderOwnSystem to get a purchase grade.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace EigenbelegToolAlpha.Objects
{
    public class BuyBackOrderNew
    {
        public int OrderId { get; set; }
        public string OrderPublicId { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime ModificationDate { get; set; }
        /// <summary>
        /// Null when no value is set. CreationDate and ModificationDate are not nullable, so they
        /// fall back to DateTime.MinValue when unset.
        /// </summary>
        public DateTime? ShippingDate { get; set; }
        public DateTime? SuspensionDate { get; set; }
        public DateTime? ReceivalDate { get; set; }
        public DateTime? PaymentDate { get; set; }
        public DateTime? CounterProposalDate { get; set; }
        public string Status { get; set; }
        public string Market { get; set; }
        public string TransferCertificateLink { get; set; }
        public CustomerBM Customer { get; set; }
        public Price OriginalPrice { get; set; }
        public Price CounterOfferPrice { get; set; }
        public string TrackingNumber { get; set; }
        public string Shipper { get; set; }
        public Listing Listing { get; set; }
        public ReturnAddress ReturnAddress { get; set; }
        /// <summary>
        /// There is no initializer, so this list is null until assigned and readers must check it
        /// before enumerating.
        /// </summary>
        public List<SuspendReason> SuspendReasons { get; set; }
    }

    public class SuspendReason
    {
        public string Message { get; set; }
        public string Identifier { get; set; }
        public string Category { get; set; }
    }

    public class Price
    {
        public decimal Value { get; set; }
        public string Currency { get; set; }
    }

    public class CustomerBM
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
    }
    public class Listing
    {
        public string Sku { get; set; }
        public int ProductId { get; set; }
        public string Title { get; set; }
        public string Grade { get; set; }
    }
    public class ReturnAddress
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Zipcode { get; set; }
        public string Country { get; set; }
    }

    public class BuyBackOrderCashflow
    {
        public int Id { get; set; }
        /// <summary>
        /// A string here, while BuyBackOrderNew.OrderId is an int, so matching the two needs a
        /// conversion.
        /// </summary>
        public string OrderId { get; set; }
        public string State { get; set; }
        public decimal PriceWithFees { get; set; }
        public DateTime LastModification { get; set; }
        public DateTime ShippingDate { get; set; }
    }

    /// <summary>
    /// This is the type returned by GetBuyBackOrderByTransactionId. ReturnDataAnalytics turns
    /// BuyBackGrade into text with ToString for its purchase-grade column.
    /// </summary>
    public class BuyBackOrderOwnSystem
    {
        public int Id { get; set; }
        public int TransactionId { get; set; }
        public  ConstsAndEnums.BuyBackGradeDefinition.Grade BuyBackGrade { get; set; }
        /// <summary>
        /// Prices here are double, while Price.Value is decimal, so moving values between the two
        /// needs an explicit cast.
        /// </summary>
        public double OriginalPrice { get; set; }
        public double CounterOfferPrice { get; set; }
        public string OrderId { get; set; }
        public string CounterOfferReasons { get; set; }
    }
}
