/*
 * Exports the purchase evaluations held in _ankaufBewertungen to a new Excel workbook through COM
 * interop and saves it at _outputPath. WriteToExcel writes a header row, then one row per
 * evaluation as preformatted text, sets column number formats, saves, closes and quits Excel. The
 * list and the path must both be set before it is called.
 */
using ExcelDataReader;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Security;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Http;
using System.Web;
using System.Web.Caching;
using System.Windows.Forms;
using Font = System.Drawing.Font;

namespace EigenbelegToolAlpha
{
    public partial class ServiceCalculateProcurement
    {
        private List<Objects.Calculation.Ankaufbewertung> _ankaufBewertungen = new List<Objects.Calculation.Ankaufbewertung>();
        private string _outputPath;

        private void WriteToExcel()
        {
            // Excel-Anwendung starten
            dynamic excelApp = new Microsoft.Office.Interop.Excel.Application();
            var workbook = excelApp.Workbooks.Add();
            var worksheet = workbook.Sheets[1];
            // Turning alerts off lets SaveAs overwrite an existing file without a prompt that
            // would block the call.
            excelApp.DisplayAlerts = false;

            // Grundinformationen
            worksheet.Cells[1, 1] = "Model";
            worksheet.Cells[1, 2] = "Storage";
            worksheet.Cells[1, 3] = "GradeLevel";
            worksheet.Cells[1, 4] = "Einkaufspreis (€)";
            worksheet.Cells[1, 5] = "Verkaufspreis (€)";
            worksheet.Cells[1, 6] = "Kosten (€)";
            worksheet.Cells[1, 7] = "Profit (€)";
            worksheet.Cells[1, 8] = "Marge (%)";
            worksheet.Cells[1, 9] = "Ankauf?";
            worksheet.Cells[1, 10] = "Minimaler Verkaufspreis";

            // Daten
            int row = 2;
            // Data starts at row 2 under the headers, so N entries fill rows 2 to N+1; an empty
            // list saves a workbook with only the header row.
            foreach (var ankauf in _ankaufBewertungen)
            {
                worksheet.Cells[row, 1] = ankauf.Model;
                worksheet.Cells[row, 2] = ankauf.Storage.ToString();
                worksheet.Cells[row, 3] = ankauf.GradeLevel.ToString();
                // The custom format gives, for example, 12.5 as "12.50 €", using the current
                // culture's decimal separator.
                worksheet.Cells[row, 4] = ankauf.Einkaufspreis.ToString("0.00 €");
                worksheet.Cells[row, 5] = ankauf.Verkaufspreis.ToString("0.00 €");
                worksheet.Cells[row, 6] = ankauf.Costs.ToString("0.00 €");
                worksheet.Cells[row, 7] = ankauf.Profit.ToString("0.00 €");
                // The % specifier multiplies by 100, so a margin of 0.25 is written as "25.00 %".
                worksheet.Cells[row, 8] = ankauf.Marge.ToString("0.00 %");
                worksheet.Cells[row, 9] = ankauf.IsPurchase.ToString();
                worksheet.Cells[row, 10] = ankauf.MinimumSalesVolume.ToString("0.00 €");
                row++;
            }

            // Formatierungen
            worksheet.Range["D:F"].NumberFormat = "0.00 €";
            worksheet.Range["G:G"].NumberFormat = "0.00 %";

            // Excel-Datei speichern
            workbook.SaveAs(_outputPath);
            workbook.Close();
            // Quit ends the Excel instance started at the top; Close alone leaves that application
            // running.
            excelApp.Quit();
        }
    }
}
