using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.ConstsAndEnums.Reporting
{
    public class ShippingCosts
    {
        /// <summary>
        /// Die durchschnittlich höchsten Kosten in Euro pro Paket (5 kg) innerhalb von 24h (bei Dhl Express)
        /// Diese Versandkosten treten für Produkte mit Stückpreis <= 270€ auf.
        /// </summary>
        public static double DHL_SHIPMENT = 5;
        /// <summary>
        /// Applied at half rate below, so the factor is 1 + 0.24 * 0.5 = 1.12.
        /// </summary>
        private static readonly double fuelSurchageExpress = 0.24;
        /**
         * Versandkosten pro Land - Dhl Express
         * Halbe Kraftstoffzuschlag (gilt für zusätzliche 12%).
         */
        public static readonly Dictionary<string, double> BACKSHIP_COSTS = new Dictionary<string, double>
        {
            { "AT", 14.7 },
            { "BE", 17.9 },
            { "DE", 13.6 },
            { "ES", 14.7 },
            { "FI", 22.2 },
            { "FR", 14.2 },
            { "GR", 22.2 },
            { "IE", 17.5 },
            { "IT", 14.7 },
            { "NL", 14.7 },
            { "PT", 22.2 },
            { "SK", 22.2 }
        };

        /// <summary>
        /// calculates the totalCostsHint with ging as an backup method.
        /// </summary>
        /// <param name="countryCode"></param>
        /// <param name="productValue"></param>
        /// <param name="weightKg">has to be in kg</param>
        /// <returns></returns>
        public static double CalculateTotalShippingCost(string countryCode, double productValue, double weightKg = 1.0)
        {
            // Null becomes empty so Trim cannot throw.
            if (string.IsNullOrWhiteSpace(countryCode))
                countryCode = "";
            countryCode = countryCode.Trim(); // "DE"
            // Unlisted, blank or null codes cost 15. Keys are case-sensitive, so "de" also gets
            // 15.
            double shippingCosts = BACKSHIP_COSTS.TryGetValue(countryCode, out double costsForThisCountry) ? costsForThisCountry : 15; // 13.6
            if (productValue <= 270)
            {
                
                // Example, DE at 1 kg: (13.6 + 0.24) * 1.12 = 15.5008, rounded to 15.5.
                return Math.Round((shippingCosts + 0.24 * weightKg) * (1+fuelSurchageExpress * 0.5), 2);
            }
            else //ging shipping
            {
                // Weight and fuel surcharge are ignored here; DE at 500: 13.6 + 4.6 = 18.2.
                return Math.Round((shippingCosts + 0.0092 * productValue), 2);
            }
        }
    }
}
