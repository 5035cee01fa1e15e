/*
 * Flat record of one Back Market order line with fees, taxes, the device's IMEI and serial number,
 * and its condition. None of its properties carry JSON attributes. ReturnReason is a plain int
 * here, so an absent value reads as 0, not null.
 */
using System;

namespace EigenbelegToolAlpha.Objects.BackMarketAPI
{
    public class BackMarketOrderline
    {
        public int Id { get; set; }
        public DateTime DateCreation { get; set; }
        public int State { get; set; }
        public double Price { get; set; }
        public double ShippingPrice { get; set; }
        public int ShippingDelay { get; set; }
        public string Currency { get; set; }
        public int ReturnReason { get; set; }
        public string ReturnMessage { get; set; }
        public string Listing { get; set; }
        public int ListingId { get; set; }
        public double OrderlineFee { get; set; }
        public string Product { get; set; }
        public int Quantity { get; set; }
        public string Brand { get; set; }
        public int ProductId { get; set; }
        public bool Backcare { get; set; }
        public double BackcarePrice { get; set; }
        public double SalesTaxes { get; set; }
        public string Imei { get; set; }
        public string SerialNumber { get; set; }
        public int Condition { get; set; }
    }
}
