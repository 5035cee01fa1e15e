/*
 * Holds fixed shipping-product data as static members: product-name constants, the names offered
 * for accessory shipments, a lookup from product name to its details record, and a country-code
 * map. GetProductDetails reads ProductInvoicePairs, whose keys are the same name constants stored
 * in each record's ProductName. All of this state is created once, when the class is first used.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.ConstsAndEnums
{
    /// <summary>
    /// One shipping product, filled in through an object initializer.
    /// </summary>
    public class ShippingProductDetails
    {
        public string ProductName { get; set; }
        public string ProductCode { get; set; }
        public string BillingNo { get; set; }
        public string Shipper { get; set; }
        /// <summary>
        /// Price in euro cents (ShoppingCartPdfRequest.Total of a Deutsche Post checkout).
        /// </summary>
        public int Amount { get; set; }
    }
    
    public class ShippingProductConsts
    {
        /// <summary>
        /// Matches the key exactly and case-sensitively, and returns null for any name without an
        /// entry, such as the three letter products. A null productName makes ContainsKey throw.
        /// Callers get the shared instance, so any change they make shows up in every later lookup.
        /// </summary>
        public static ShippingProductDetails GetProductDetails(string productName)
        {
            if (!ProductInvoicePairs.ContainsKey(productName))
            {
                return null;
            }

            return ProductInvoicePairs[productName];
        }

        /// <summary>
        /// Three-letter country codes; the Germany value equals Iso2ToIso3["DE"].
        /// </summary>
        public static readonly string germanyCountryCode = "DEU";
        public static readonly string franceCountryCode = "FRA";

        /// <summary>
        /// ISO 3166 alpha-2 to alpha-3, as the DHL API takes the country; callers fall back to
        /// "NO_MATCHING_COUNTRY" for a code not listed.
        /// </summary>
        public static readonly Dictionary<string, string> Iso2ToIso3 = new Dictionary<string, string>
        {
            { "DE", "DEU" }, { "AT", "AUT" }, { "BE", "BEL" }, { "BG", "BGR" }, { "CY", "CYP" }, { "CZ", "CZE" },
            { "DK", "DNK" }, { "EE", "EST" }, { "ES", "ESP" }, { "FI", "FIN" }, { "FR", "FRA" }, { "GR", "GRC" },
            { "HR", "HRV" }, { "HU", "HUN" }, { "IE", "IRL" }, { "IT", "ITA" }, { "LT", "LTU" }, { "LU", "LUX" },
            { "LV", "LVA" }, { "MT", "MLT" }, { "NL", "NLD" }, { "PL", "POL" }, { "PT", "PRT" }, { "RO", "ROU" },
            { "SE", "SWE" }, { "SI", "SVN" }, { "SK", "SVK" }, { "CH", "CHE" }, { "GB", "GBR" }, { "LI", "LIE" },
            { "NO", "NOR" }, { "MC", "MCO" }
        };

        /// <summary>
        /// Static initializers run in the order they are written, so these names must stay above
        /// the array and dictionary that use them. If they were moved below, those would pick up
        /// null, and adding a null key would throw.
        /// </summary>
        public static readonly string productNameKompaktBrief = "Deutsche Post Kompaktbrief";
        public static readonly string productNameGroßbrief = "Deutsche Post Großbrief";
        public static readonly string productNameMaxibrief = "Deutsche Post Maxibrief";
        public static readonly string productNamePaket = "DHL Paket National";
        public static readonly string productNamePaketInternational = "DHL Paket International";
        public static readonly string productNameWarenpost = "DHL Warenpost";

        /// <summary>
        /// Lists the letter products first, then Warenpost and then Paket; Paket International is
        /// not included.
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
        /// Amount is never set here, so it stays 0. A duplicate key would make the first use of the
        /// class throw.
        /// </summary>
        public static readonly Dictionary<string, ShippingProductDetails> ProductInvoicePairs =
            new Dictionary<string, ShippingProductDetails>
            {
                { productNamePaket, 
                    new ShippingProductDetails()
                    {
                        ProductName = productNamePaket, 
                        ProductCode = "V01PAK", 
                        Shipper = ShippingCompanies.DHL,
                        BillingNo = "YOUR_BILLING_NO_PAKET"
                    }
                },
                { productNamePaketInternational, 
                    new ShippingProductDetails()
                    {
                        ProductName = productNamePaketInternational, 
                        ProductCode = "V53WPAK", 
                        Shipper = ShippingCompanies.DHL,
                        BillingNo = "YOUR_BILLING_NO_PAKET_INTERNATIONAL"
                    }
                }, 
                { productNameWarenpost, 
                    new ShippingProductDetails()
                    {
                        ProductName = productNameWarenpost, 
                        ProductCode = "V62WP", 
                        Shipper = ShippingCompanies.DHL,
                        BillingNo = "YOUR_BILLING_NO_WARENPOST"
                    }
                }
            };
    }
}
