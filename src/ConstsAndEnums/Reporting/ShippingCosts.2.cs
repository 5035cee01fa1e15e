/*
 * Computes a return-shipping price from a country code, product value and weight, starting from a
 * per-country base rate table.
 */
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.ConstsAndEnums.Reporting
{
    public class ShippingCosts
    {
        public static double DHL_SHIPMENT = 5.00;

        private static readonly double fuelSurchageExpress = 0.24;

        public static readonly Dictionary<string, double> BACKSHIP_COSTS = new Dictionary<string, double>
        {
            { "AT", 14.70 },
            { "BE", 17.90 },
            { "DE", 13.60 },
            { "ES", 14.70 },
            { "FI", 22.20 },
            { "FR", 14.20 },
            { "GR", 22.20 },
            { "IE", 17.50 },
            { "IT", 14.70 },
            { "NL", 14.70 },
            { "PT", 22.20 },
            { "SK", 22.20 }
        };

        /// <summary>
        /// Values up to and including 270 use the express formula, e.g. DE, value 100, weight 1:
        /// (13.60 + 0.24) * 1.12 = 15.50. Higher values add 0.92% of the value, e.g. DE, value 300:
        /// 13.60 + 2.76 = 16.36.
        /// </summary>
        public static double CalculateTotalShippingCost(string countryCode, double productValue, double weightKg = 1.0)
        {
            // Null or blank codes become empty so that Trim cannot throw; the empty key then
            // misses the table.
            if (string.IsNullOrWhiteSpace(countryCode))
                countryCode = ""; // fallback, falls kein Code angegeben

            // The default string comparer is case-sensitive, so "de" misses the table and falls
            // back to 15.00.
            countryCode = countryCode.Trim();

            // Versuche Base-Cost anhand ISO-Code nachzuschlagen
            double baseCost = BACKSHIP_COSTS.TryGetValue(countryCode, out var price)
                                ? price
                                : 15.00; // Standard-International-Rate

            // weightKg only affects this branch, and the fuel surcharge is applied at half its
            // rate.
            if (productValue <= 270)
            {
                // Express (Backship)
                return Math.Round((baseCost + 0.24 * weightKg) * (1d + fuelSurchageExpress * 0.5), 2);
            }
            else
            {
                // Postsendung (erweitert)
                return Math.Round(baseCost + 0.0092 * productValue, 2);
            }
        }
    }
}
