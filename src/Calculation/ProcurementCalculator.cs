using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects.Calculation;
using EigenbelegToolAlpha.Services.Calculation;
using System.Collections.Generic;
using System.Linq;

namespace EigenbelegToolAlpha.Calculation
{
    public static class ProcurementCalculator
    {
        /// <summary>
        /// Rates every purchase offer against each sales price of the same storage whose condition
        /// matches the purchase grade (GradeCodeTranslation.sale); the caller has already matched
        /// the model. Costs, profit and margin follow the BackMarket margin-taxation cost model.
        /// </summary>
        public static List<Ankaufbewertung> CalculateProfit(List<Einkaufspreis> einkaufspreise, List<Verkaufspreis> verkaufspreise)
        {
            var result = new List<Ankaufbewertung>();
            foreach (var einkaufspreis in einkaufspreise)
            {
                foreach (var vp in verkaufspreise.Where(v => v.Storage == einkaufspreis.Storage && v.Zustand == GradeCodeTranslation.sale[einkaufspreis.GradeCode]))
                {
                    var kosten = new CostStructure().GetAllCosts("BackMarket", einkaufspreis.Model, vp.Preis, einkaufspreis.BuyboxPrice, "Differenzbesteuerung", einkaufspreis.GradeCode);
                    var gewinn = BusinessLogicCalculation.GetProfit(einkaufspreis.BuyboxPrice, vp.Preis, kosten);
                    var marge = BusinessLogicCalculation.GetMargin(gewinn, vp.Preis);
                    result.Add(new Ankaufbewertung()
                    {
                        Model = einkaufspreis.Model,
                        Storage = einkaufspreis.Storage,
                        GradeLevel = einkaufspreis.GradeCode,
                        EinkaufspreisRoh = einkaufspreis.RawPurchasePrice,
                        Einkaufspreis = einkaufspreis.BuyboxPrice,
                        Verkaufspreis = vp.Preis,
                        Costs = kosten,
                        Profit = gewinn,
                        Marge = marge,
                        IsPurchase = IsPurchase(einkaufspreis.GradeCode, marge),
                        ListingId = einkaufspreis.ListingId
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// True only when the margin is strictly greater than the grade's threshold (0 without one).
        /// </summary>
        public static bool IsPurchase(BuyBackGradeDefinition.Grade grade, double marge)
        {
            double grenzwert = 0;
            if (MarginTreshold.values.ContainsKey(grade))
            {
                grenzwert = MarginTreshold.values[grade];
            }
            return marge > grenzwert;
        }
    }
}
