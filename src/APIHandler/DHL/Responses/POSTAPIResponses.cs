/*
 * Maps the postage checkout response: links to the label PDF and the manifest, the cart with its
 * vouchers and tracking ids, and the remaining wallet balance. Newtonsoft matches these untagged
 * properties by name, ignoring case.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;
using System.Net.Http;

namespace EigenbelegToolAlpha.APIHandler.DHL.Responses
{
    public class DeutschePostCheckoutResponse
    {
        public string Link { get; set; }
        public string ManifestLink { get; set; }
        public ShoppingCartResponse ShoppingCart { get; set; }
        public decimal WalletBalance { get; set; }
        public string Type { get; set; }
    }

    public class ShoppingCartResponse
    {
        public string ShopOrderId { get; set; }

        public List<Voucher> VoucherList { get; set; }
    }

    public class Voucher
    {
        public string VoucherId { get; set; }
        public string TrackId { get; set; }
    }
}
