/*
 * Computes per-order selling costs from fixed rates held in public static fields. GetAllCosts
 * combines three parts: the marketplace commission, applied only when marketPlace is "BackMarket";
 * marginal VAT, applied only when taxation is "Differenzbesteuerung"; and material costs from
 * MaterialCostsCalculation for the given grade and model. It also writes its breakdown into the
 * shared static fields taxes, marketPlaceCommissions and materialCosts. The eBay, Kaufland and
 * buyback methods are separate calculations that callers invoke directly.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.CompilerServices;

namespace EigenbelegToolAlpha
{
    public class CostStructure
    {
        /// <summary>
        /// The percentage rates are fractions of grossSales, while backmarketCCBM is a flat amount
        /// added once per order.
        /// </summary>
        public static double backmarketPaymentFee = 0.01; //source: https://www.backmarket.de/de-de/sell/seller-fees
        public static double backmarketSellerCommission = 0.11; //source: https://www.backmarket.de/de-de/sell/seller-fees
        public static double backmarketCCBM = 4.99; //source: https://www.backmarket.de/de-de/sell/seller-fees

        public static double ebayMarketing = 0.02; //source: https://send.ebay.de/erfolgsgebuehr-deins-ebayshops
        public static double ebaySellerCommissionAbove400 = 0.02; //source: https://export.ebay.de/erfolgsgebuehr-weltweiter-versand
        public static double ebaySellerCommissionBelow400 = 0.065; //source: https://send.ebay.de/verkaufsprovision

        public static double kauflandSellerCommission = 0.07;

        /// <summary>
        /// These three are static, so every instance shares the breakdown of the most recent
        /// GetAllCosts call.
        /// </summary>
        public static double taxes = 0;
        public static double marketPlaceCommissions = 0;
        public static double materialCosts = 0;
        public static double buyBackPercentage = 0.1;
        public static double buyBackLogisticCosts = 10;

        public double GetAllCosts(string marketPlace, string model, double grossSales, double purchasePrice, string taxation, BuyBackGradeDefinition.Grade gradeLevel)
        {
            MaterialCostsCalculation materialCostsCalculation = new MaterialCostsCalculation(gradeLevel, model);

            // Reset because the marketplace and taxation branches below may not assign, and the
            // previous order's values would otherwise be added in.
            marketPlaceCommissions = 0;
            taxes = 0;

            //Marketplaces
            if (marketPlace == "BackMarket")
                marketPlaceCommissions = GetCostsForBackMarketOrder(grossSales);

            //taxes
            if (taxation == "Differenzbesteuerung")
                taxes = GetTaxesMarginalVat(grossSales, purchasePrice);

            //materialcosts
            materialCosts = materialCostsCalculation.GetMaterialCosts();

            // Any marketplace other than "BackMarket" contributes 0 here, as does any taxation
            // other than "Differenzbesteuerung".
            return materialCosts + marketPlaceCommissions + taxes;
        }

        /// <summary>
        /// gets you the buyBackFees, because buybacks cant be calculated through grossSales because there is none
        /// </summary>
        /// <param name="purchasePrice"></param>
        /// <returns></returns>
        public double GetBuyBackFees(double purchasePrice)
        {
            // Example: a purchasePrice of 200 gives 200 * 0.1 + 10 = 30.
            return purchasePrice * buyBackPercentage + buyBackLogisticCosts;
        }

        /// <summary>
        /// gets you the taxes if the margin vat law is applied here 
        /// https://de.wikipedia.org/wiki/Differenzbesteuerung
        /// https://www.backmarket.de/en-de/sell/marginal-vat
        /// </summary>
        ///<param name="grossSales"></param>
        ///<param name="purchasePrice"></param>
        /// <returns></returns>
        public double GetTaxesMarginalVat(double grossSales, double purchasePrice)
        {
            // Extracts the 19% VAT contained in the gross margin, e.g. (300 - 181) / 1.19 * 0.19 =
            // 19. A negative margin yields negative taxes.
            return ((grossSales - purchasePrice) / 1.19) * 0.19;
        }

        public double GetCostsForBackMarketOrder(double grossSales)
        {
            // Example: a grossSales of 100 gives 11 + 1 + 4.99 = 16.99.
            return grossSales * backmarketSellerCommission + grossSales * backmarketPaymentFee + backmarketCCBM;

        }

        public double GetCostsForEbayOrder(double grossSales)
        {
            double result = grossSales * ebayMarketing;
            // Tiered commission: the lower rate covers the first 400 only. Example: 500 gives 10
            // marketing + 26 + 2 = 38.
            if (grossSales <= 400)
            {
                result += grossSales * ebaySellerCommissionBelow400;
            }
            else
            {
                result += 400 * ebaySellerCommissionBelow400;
                result += (grossSales - 400) * ebaySellerCommissionAbove400;
            }
            return result;
        }

        public double GetCostsForKauflandOrder(double revenue)
        {
            return revenue * kauflandSellerCommission;
        }


    }
}
