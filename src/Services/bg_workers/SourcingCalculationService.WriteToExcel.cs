/*
 * Builds an Excel workbook through COM interop from the ratings in _ankaufBewertungen, which the
 * rest of the class fills, and saves it to _outputPath. It writes a header row, then one row per
 * rating, sets number formats on the price and margin columns, saves the file and shuts Excel
 * down.
 */
using ExcelDataReader;

using Microsoft.Office.Interop.Excel;

using System;
using System.Windows.Forms;

using EigenbelegToolAlpha.Objects.Calculation;

using Excel = Microsoft.Office.Interop.Excel; // Excel-Referenz

namespace EigenbelegToolAlpha.Services.bg_workers
{
    /// <summary>
    /// Der SourcingCalculationService bewertet Modelle mit ihren Preis- und Storage-Zuweisungen
    /// in _ankaufBewertungen, ob sie angekauft werden sollen oder nicht, und
    /// exportiert diese anschließend mittels Excelinteroperabilität in .xlsx
    /// </summary>    
    public partial class SourcingCalculationService
    {
        /// <summary>
        ///  Schreibt die aktuellen Ankaufbewertungen in eine Excel-Datei.
        /// </summary>
        private void WriteToExcel()
        {
            // dynamic makes every member call on these COM objects resolve at runtime, so mistyped
            // members fail only when run.
            dynamic excelApp = new Excel.Application();
            dynamic workbook = excelApp.Workbooks.Add();
            // Excel collections are 1-based, so index 1 is the first sheet of the new workbook.
            dynamic worksheet = workbook.Sheets[1];
            // Suppressing alerts keeps Excel prompts, such as an overwrite confirmation during
            // SaveAs, from blocking the unattended export.
            excelApp.DisplayAlerts = false;

            worksheet.Cells[1, 1] = "Model";
            worksheet.Cells[1, 2] = "Storage";
            worksheet.Cells[1, 3] = "GradeLevel";
            worksheet.Cells[1, 4] = "Einkaufspreis Roh (€)";
            worksheet.Cells[1, 5] = "Einkaufspreis (€)";
            worksheet.Cells[1, 6] = "Verkaufspreis (€)";
            worksheet.Cells[1, 7] = "Kosten (€)";
            worksheet.Cells[1, 8] = "Profit (€)";
            worksheet.Cells[1, 9] = "Marge (%)";
            worksheet.Cells[1, 10] = "Ankauf?";

            // Data starts at row 2 because row 1 holds the headers; three ratings fill rows 2 to
            // 4.
            int row = 2;
            foreach (var b in _ankaufBewertungen)
            {
                worksheet.Cells[row, 1] = b.Model;
                worksheet.Cells[row, 2] = b.Storage.ToString();
                worksheet.Cells[row, 3] = b.GradeLevel.ToString();
                // Values are written as text, so 12.5 becomes "12.50 €", with the decimal
                // separator taken from the current culture.
                worksheet.Cells[row, 4] = b.EinkaufspreisRoh.ToString("0.00 €");
                worksheet.Cells[row, 5] = b.Einkaufspreis.ToString("0.00 €");
                worksheet.Cells[row, 6] = b.Verkaufspreis.ToString("0.00 €");
                worksheet.Cells[row, 7] = b.Costs.ToString("0.00 €");
                worksheet.Cells[row, 8] = b.Profit.ToString("0.00 €");
                // In a .NET format string, "%" multiplies by 100, so a margin of 0.153 is written
                // as "15.30 %".
                worksheet.Cells[row, 9] = b.Marge.ToString("0.00 %");
                worksheet.Cells[row, 10] = b.IsPurchase.ToString();
                row++;
            }

            // The format covers whole columns D to H, header cells included.
            worksheet.Range["D:H"].NumberFormat = "0.00 €";
            worksheet.Range["I:I"].NumberFormat = "0.00 %";

            workbook.SaveAs(_outputPath);
            // The workbook is closed before Quit, so the Excel instance created above is ended
            // once the file is saved.
            workbook.Close();
            excelApp.Quit();
        }
    }
}
