using EigenbelegToolAlpha.Calculation;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects.Calculation;
using EigenbelegToolAlpha.Services.Calculation;
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace EigenbelegToolAlpha.Services.bg_workers
{
    public partial class SourcingCalculationService
    {
        /// <summary>
        /// Reads the first worksheet of the workbook at path; row 1 is the header, each later row
        /// of the used range becomes one Verkaufspreis (model, storage, grade text, price).
        /// </summary>
        private static List<Verkaufspreis> ReadVerkaufspreise(string path)
        {
            List<Verkaufspreis> verkaufspreise = new List<Verkaufspreis>();

            dynamic excelApp = new Excel.Application();
            var workbook = excelApp.Workbooks.Open(path);
            var worksheet = workbook.Sheets[1];
            var range = worksheet.UsedRange;
            int rows = range.Rows.Count;

            for (int i = 2; i <= rows; i++)
            {
                Verkaufspreis verkaufspreis = new Verkaufspreis();
                verkaufspreis.Model = range.Cells[i, 1].Value.ToString();
                verkaufspreis.Storage = Convert.ToInt32(range.Cells[i, 2].Value);
                verkaufspreis.Zustand = GradeCodeTranslation.saleConvertExcel[range.Cells[i, 3].Value.ToString()];
                verkaufspreis.Preis = Convert.ToDouble(range.Cells[i, 4].Value);
                verkaufspreis.SKU = "-";
                verkaufspreise.Add(verkaufspreis);
            }
            workbook.Close();
            excelApp.Quit();

            return verkaufspreise;
        }

        /// <summary>
        /// Rates every purchase offer against each sales price of the same storage whose condition
        /// matches the purchase grade (GradeCodeTranslation.sale); the caller has already matched
        /// the model. Costs, profit and margin follow the BackMarket margin-taxation cost model.
        /// </summary>
        private static List<Ankaufbewertung> CalculateProfit(List<Einkaufspreis> einkaufspreise, List<Verkaufspreis> verkaufspreise)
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
        private static bool IsPurchase(BuyBackGradeDefinition.Grade grade, double marge)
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
