/*
 * Reads purchase price rows from the first worksheet of an Excel workbook into Einkaufspreis
 * objects, adding buy-back fees to each price. ReadEinkaufspreise opens Excel through Interop,
 * walks the used range from its second row, skips incomplete rows, and converts each remaining
 * row's cells into one entry. The workbook is closed and Excel quit before the list is returned.
 */
using EigenbelegToolAlpha.Calculation;
using EigenbelegToolAlpha.Objects.Calculation;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.bg_workers
{
    public partial class NewManualProcurementCalculation
    {
        private List<Ankaufbewertung> _ankaufBewertungen = new List<Ankaufbewertung>();
        private string _outputPath;

      private static List<Einkaufspreis> ReadEinkaufspreise(string path)
        {
            List<Einkaufspreis> einkaufspreise = new List<Einkaufspreis>();
            // Each call starts its own Excel instance through COM, so the cell reads below happen
            // out of process.
            dynamic excelApp = new Microsoft.Office.Interop.Excel.Application();

            dynamic workbook = excelApp.Workbooks.Open(path);
            dynamic worksheet = workbook.Sheets[1];
            dynamic usedRange = worksheet.UsedRange;
            // Cells on a Range are indexed relative to the range's top-left cell, so row 1 here is
            // the used range's first row, treated as a header by the loop below.
            int rowCount = usedRange.Rows.Count;

            try
            {
            for (int row = 2; row <= rowCount; row++)
            {
                // Column 13 holds the price. A row whose price cell reads "None", or with an empty
                // price, grade, model, product, listing or market cell, is skipped before any
                // other column is parsed.
                if (usedRange.Cells[row, 13].Value == null || usedRange.Cells[row, 7].Value == null || usedRange.Cells[row, 11].Value == null || usedRange.Cells[row, 1].Value == null || usedRange.Cells[row, 3].Value == null || usedRange.Cells[row, 4].Value == null)
                    continue;
                // This check comes after the null checks, so ToString is never called on an empty
                // price cell.
                if (usedRange.Cells[row, 13].Value.ToString() == "None")
                    continue;

                //gradeCode
                string gradeCodeString = usedRange.Cells[row, 7].Value.ToString();
                // The grade text from column 7 is looked up in the purchase translation table.
                EigenbelegToolAlpha.ConstsAndEnums.BuyBackGradeDefinition.Grade gradeCode = GradeCodeTranslation.purchase[gradeCodeString];

                //model
                string model = usedRange.Cells[row, 11].Value.ToString();

                //carrier
                string carrierValue = usedRange.Cells[row, 6].Value != null
                    && !string.IsNullOrEmpty(usedRange.Cells[row, 6].Value.ToString())
                    && usedRange.Cells[row, 6].Value.ToString() != "None"
                    ? usedRange.Cells[row, 6].Value.ToString()
                    : string.Empty;

                //storage
                int storage = Convert.ToInt32(usedRange.Cells[row, 12].Value);

                // The storage cell is not among the checked cells, and Convert.ToInt32 turns a
                // blank one into 0.
                double buyboxPrice = Convert.ToDouble(usedRange.Cells[row, 13].Value);

                //Produktdaten
                string productId = usedRange.Cells[row, 1].Value.ToString();

                //Listing Id
                string listingId = usedRange.Cells[row, 3].Value.ToString();

                //Markplatz
                string market = usedRange.Cells[row, 4].Value.ToString();

                // SKU receives the carrier text from column 6, which is an empty string when that
                // cell is blank or reads "None".
                var einkaufsPreis = new Einkaufspreis
                {
                    GradeCode = gradeCode,
                    BuyboxPrice = buyboxPrice,
                    Market = market,
                    ProductID = productId,
                    Model = model,
                    Storage = storage,
                    ListingId = listingId,
                    SKU = carrierValue
                };
                //Berechnet die Rückkaufgebüren
                CostStructure cost = new CostStructure();
                // The fee is computed from the buybox price and then added to it: if the fee for
                // 100 were 5, the stored price would become 105.
                einkaufsPreis.BuyboxPrice += cost.GetBuyBackFees(einkaufsPreis.BuyboxPrice);
                einkaufspreise.Add(einkaufsPreis);
            }
            }
            finally
            {
            // Close and Quit run also when a row throws, so Excel does not keep running.
            workbook.Close();
            excelApp.Quit();
            }

            return einkaufspreise;
        }
    }
}
