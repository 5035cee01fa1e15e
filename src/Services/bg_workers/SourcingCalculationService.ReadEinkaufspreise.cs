/*
 * Reads buyback purchase prices from the first worksheet of an Excel workbook through Excel COM
 * interop and returns them as Einkaufspreis objects. Each data row is checked, mapped column by
 * column, and its buybox price is raised by the fees from CostStructure.GetBuyBackFees, while the
 * unadjusted value stays in RawPurchasePrice.
 */
using EigenbelegToolAlpha.Calculation;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects.Calculation;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace EigenbelegToolAlpha.Services.bg_workers
{
    public partial class SourcingCalculationService
    {
        private static List<Einkaufspreis> ReadEinkaufspreise(string path)
        {
            List<Einkaufspreis> einkaufspreise = new List<Einkaufspreis>();
            // Create an instance of Excel
            dynamic excelApp = new Microsoft.Office.Interop.Excel.Application();

            // Open the Excel file
            dynamic workbook = excelApp.Workbooks.Open(path);
            dynamic worksheet = workbook.Sheets[1]; // Change index or name based on your file

            // Get the used range
            dynamic usedRange = worksheet.UsedRange;
            // Cell indexes below are relative to the top-left corner of the used range, and the
            // count covers only that range.
            int rowCount = usedRange.Rows.Count;
            try
            {
            // Starts at 2 so that the header row is skipped.
            for (int row = 2; row <= rowCount; row++)
            {
                // Rows missing any required column are skipped, but column 12 (storage) and column
                // 6 (SKU) may be empty, and a null storage converts to 0.
                if (usedRange.Cells[row, 13].Value == null || usedRange.Cells[row, 7].Value == null || usedRange.Cells[row, 11].Value == null || usedRange.Cells[row, 4].Value == null || usedRange.Cells[row, 1].Value == null || usedRange.Cells[row, 3].Value == null) { continue; }
                // A buybox of "None" marks a row that has no price.
                if (usedRange.Cells[row, 13].Value.ToString() == "None") { continue; }
                Einkaufspreis price = new Einkaufspreis();
                price.GradeCode = GradeCodeTranslation.purchase[usedRange.Cells[row, 7].Value.ToString()]; //BuyBackGrade => list of buyback grade codes (abfragen)
                price.Model = usedRange.Cells[row, 11].Value.ToString(); //ModelNr
                price.Storage = Convert.ToInt32(usedRange.Cells[row, 12].Value); //Storage
                price.BuyboxPrice = Convert.ToDouble(usedRange.Cells[row, 13].Value); //Buybox
                price.Market = usedRange.Cells[row, 4].Value.ToString(); //Market
                price.ProductID = usedRange.Cells[row, 1].Value.ToString(); //PID
                price.ListingId = usedRange.Cells[row, 3].Value.ToString(); //LID
                // Empty, missing or "None" SKUs all become an empty string.
                price.SKU = (usedRange.Cells[row, 6].Value != null && !string.IsNullOrEmpty(usedRange.Cells[row, 6].Value.ToString()) && usedRange.Cells[row, 6].Value.ToString() != "None") ? usedRange.Cells[row, 6].Value.ToString() : string.Empty; //SKU
                // Saved before fees are added, so the buybox price without fees survives.
                price.RawPurchasePrice = price.BuyboxPrice;

                CostStructure tempstruct = new CostStructure();
                price.BuyboxPrice = price.BuyboxPrice + (tempstruct.GetBuyBackFees(price.BuyboxPrice));

                einkaufspreise.Add(price);
            }
            }
            finally
            {
            // Close the workbook and Excel application
            workbook.Close();
            // Running in finally closes the workbook and quits Excel even when reading a row
            // throws.
            excelApp.Quit();
            }
            return einkaufspreise;
        }
    }
}
