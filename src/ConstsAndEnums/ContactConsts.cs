using System.Collections.Generic;

namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class ShippingProductDetails
    {
        public string ProductName { get; set; }
        public string ProductCode { get; set; }
        public string BillingNo { get; set; }
    }
    
    public class ShippingProductConsts
    {
        /// <summary>
        /// Returns null for any name without an entry, which includes the three letter products. A
        /// null name throws from ContainsKey rather than returning null.
        /// </summary>
        public static ShippingProductDetails GetProductDetails(string productName)
        {
            if (!ProductInvoicePairs.ContainsKey(productName))
            {
                return null;
            }

            return ProductInvoicePairs[productName];
        }

        public static readonly string germanyCountryCode = "DEU";
        public static readonly string franceCountryCode = "FRA";

        public static readonly string productNameKompaktBrief = "Deutsche Post Kompaktbrief";
        public static readonly string productNameGroßbrief = "Deutsche Post Großbrief";
        public static readonly string productNameMaxibrief = "Deutsche Post Maxibrief";
        public static readonly string productNamePaket = "DHL Paket National";
        public static readonly string productNamePaketInternational = "DHL Paket International";
        public static readonly string productNameWarenpost = "DHL Warenpost";

        /// <summary>
        /// Static initializers run in textual order, so this array and the dictionary below must
        /// stay after the name fields. Moved above them, they would read null names.
        /// </summary>
        public static string[] productSelectionForAccessory = new []
        {
            productNameKompaktBrief,
            productNameGroßbrief,
            productNameMaxibrief,
            productNameWarenpost,
            productNamePaket,
        };


        /// <summary>
        /// Each key should equal its entry's ProductName. A duplicate key throws while the type
        /// initializes, and a null key does the same. Only these three parcel products have a
        /// product code and billing number.
        /// </summary>
        public static readonly Dictionary<string, ShippingProductDetails> ProductInvoicePairs =
            new Dictionary<string, ShippingProductDetails>
            {
                { productNamePaket, 
                    new ShippingProductDetails()
                    {
                        ProductName = productNamePaket, 
                        ProductCode = "V01PAK", 
                        BillingNo = "YOUR_BILLING_NO_PAKET"
                    }
                },
                { productNamePaketInternational, 
                    new ShippingProductDetails()
                    {
                        ProductName = productNamePaketInternational, 
                        ProductCode = "V53WPAK", 
                        BillingNo = "YOUR_BILLING_NO_PAKET_INTERNATIONAL"
                    }
                }, 
                { productNameWarenpost, 
                    new ShippingProductDetails()
                    {
                        ProductName = productNameWarenpost, 
                        ProductCode = "V62WP", 
                        BillingNo = "YOUR_BILLING_NO_WARENPOST"
                    }
                }
            };
    }
}
