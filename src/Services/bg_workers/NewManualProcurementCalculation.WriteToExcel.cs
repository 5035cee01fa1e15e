/*
 * Exports the evaluations in _ankaufBewertungen to a new Excel workbook through Office Interop,
 * writing a header row and then one row per evaluation. Number formats are set on whole columns,
 * and the workbook is saved to _outputPath before Excel is closed.
 */
using System;
using ClosedXML.Excel;
using EigenbelegToolAlpha.Objects.Calculation;
using Microsoft.Office.Interop.Excel;

namespace EigenbelegToolAlpha.Services.bg_workers
{
    public partial class NewManualProcurementCalculation
    {
        private void WriteToExcel()
        {
            // Create Excel Application
            Application excelApp = new Application(); // Create new Excel Application instance
            Workbook workbook = excelApp.Workbooks.Add(); // Add new workbook
            // Excel collections are 1-based, so index 1 is the first sheet.
            dynamic sheet = workbook.Sheets[1]; // Access the first sheet
            // With alerts off, SaveAs does not stop on a confirmation prompt if a file already
            // exists at _outputPath.
            excelApp.DisplayAlerts = false;

            // Define headers for the Excel file
            sheet.Cells[1, 1] = "Model";
            sheet.Cells[1, 2] = "Storage";
            sheet.Cells[1, 3] = "GradeLevel";
            sheet.Cells[1, 4] = "Einkaufspreis (€)";
            sheet.Cells[1, 5] = "Verkaufspreis (€)";
            sheet.Cells[1, 6] = "Kosten (€)";
            sheet.Cells[1, 7] = "Profit (€)";
            sheet.Cells[1, 8] = "Marge (%)";
            sheet.Cells[1, 9] = "Ankauf?";
            sheet.Cells[1, 10] = "Minimaler Verkaufspreis";

            // Row 1 holds the headers, so data starts at row 2. An empty collection leaves only
            // the header row.
            int row = 2;

            // Loop through each Ankaufbewertung and write it to Excel
            foreach (Ankaufbewertung bewertung in _ankaufBewertungen)
            {
                sheet.Cells[row, 1] = bewertung.Model;
                sheet.Cells[row, 2] = bewertung.Storage.ToString();
                sheet.Cells[row, 3] = bewertung.GradeLevel.ToString();
                // Values are written as preformatted strings. For example, 12.5 becomes "12.50 €",
                // with the current culture's decimal separator.
                sheet.Cells[row, 4] = bewertung.Einkaufspreis.ToString("0.00 €");
                sheet.Cells[row, 5] = bewertung.Verkaufspreis.ToString("0.00 €");
                sheet.Cells[row, 6] = bewertung.Costs.ToString("0.00 €");
                sheet.Cells[row, 7] = bewertung.Profit.ToString("0.00 €");
                // The "%" format multiplies by 100, so a Marge of 0.25 is written as "25.00 %".
                sheet.Cells[row, 8] = bewertung.Marge.ToString("0.00 %");
                sheet.Cells[row, 9] = bewertung.IsPurchase.ToString();
                sheet.Cells[row, 10] = bewertung.MinimumSalesVolume.ToString("0.00 €");

                row++;
            }

            // These ranges cover entire columns, including the header row. Column J is not given a
            // number format here.
            sheet.Range["D:G"].NumberFormat = "0.00 €";
            sheet.Range["H:H"].NumberFormat = "0.00 %";

            // Save the excel file
            workbook.SaveAs(_outputPath);

            // Close the workbook
            workbook.Close();

            // After you're done with the Excel application
            excelApp.Quit();
        }
    }
}
