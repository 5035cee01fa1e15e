/*
 * Reads sale prices from the first worksheet of an Excel workbook through Office interop. Each row
 * below the header becomes a Verkaufspreis, and Excel is closed once reading ends.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using SF = Syncfusion.WinForms.DataGrid;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.ConstsAndEnums;

namespace EigenbelegToolAlpha.Services.bg_workers
{
    public partial class NewManualProcurementCalculation
    {
        internal static List<Objects.Calculation.Verkaufspreis> ReadVerkaufspreise(string path)
        {
            List<Objects.Calculation.Verkaufspreis> verkaufspreise = new List<Objects.Calculation.Verkaufspreis>();
            
            dynamic excelApp = new Excel.Application();
            var workbook = excelApp.Workbooks.Open(path);
            var worksheet = workbook.Sheets[1];
            var range = worksheet.UsedRange;
            int rows = range.Rows.Count;
            
            try
            {
            // Row 1 is treated as a header. Columns 1 to 4 hold model, storage, grade code and
            // price.
            for (int i = 2; i <= rows; i++)
            {
                Objects.Calculation.Verkaufspreis verkaufspreis = new Objects.Calculation.Verkaufspreis();
                // An empty model cell gives a null Value, so ToString throws and the read stops.
                verkaufspreis.Model = range.Cells[i, 1].Value.ToString();
                // An empty cell converts to 0, and a fractional value is rounded, so 64.0 becomes
                // 64.
                verkaufspreis.Storage = Convert.ToInt32(range.Cells[i, 2].Value);
                verkaufspreis.Zustand = EigenbelegToolAlpha.Calculation.GradeCodeTranslation.saleConvertExcel[range.Cells[i, 3].Value.ToString()];
                verkaufspreis.Preis = Convert.ToDouble(range.Cells[i, 4].Value);
                verkaufspreis.SKU = "-";
                verkaufspreise.Add(verkaufspreis);
            }
            }
            finally
            {
            // Runs even when a row throws, so Excel is quit on both paths.
            workbook.Close();
            excelApp.Quit();
            }
            
            return verkaufspreise;
        }
    }
}
