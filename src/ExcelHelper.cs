/*
 * Writes a list of ExcelOutput rows to a new one-sheet workbook and saves it as an .xlsx file on
 * the current user's desktop. Row 1 holds five bold, light-blue header cells. Each item then fills
 * one row from row 2 down, in list order, with the columns model, storage, condition, price and
 * SKU.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Windows;
using EigenbelegToolAlpha;
using ExcelDataReader;
using ClosedXML.Excel;


public class ExcelHelper
{
    public void ConvertToExcel(List<ExcelOutput> data)
    {
        // Today's date in yyMMdd form prefixes the file name, so two exports on the same day
        // resolve to the same path.
        string currentDate = DateTime.Today.ToString("yyMMdd");
        string filename = (currentDate + "_SalesPrices" + ".xlsx");

        using (XLWorkbook workbook = new XLWorkbook())
        {
            var worksheet = workbook.AddWorksheet("Sheet1");

            // Data rows start below the header row, and posy always points at the next free row.
            int posy = 2;

            var headerModell = worksheet.Cell(1, 1);
            var headerStorage = worksheet.Cell(1, 2);
            var headerCondition = worksheet.Cell(1, 3);
            var headerPrice = worksheet.Cell(1, 4);
            var headerSKU = worksheet.Cell(1, 5);

            headerModell.Value = "Modell";
            headerModell.Style.Font.Bold = true;
            headerModell.Style.Fill.BackgroundColor = XLColor.LightBlue;

            headerStorage.Value = "Speicher";
            headerStorage.Style.Font.Bold = true;
            headerStorage.Style.Fill.BackgroundColor = XLColor.LightBlue;

            headerCondition.Value = "Zustand";
            headerCondition.Style.Font.Bold = true;
            headerCondition.Style.Fill.BackgroundColor = XLColor.LightBlue;

            headerPrice.Value = "Preis";
            headerPrice.Style.Font.Bold = true;
            headerPrice.Style.Fill.BackgroundColor = XLColor.LightBlue;

            headerSKU.Value = "SKU";
            headerSKU.Style.Font.Bold = true;
            headerSKU.Style.Fill.BackgroundColor = XLColor.LightBlue;

            // An empty list still produces a saved file containing only the header row.
            foreach (var item in data)
            {
                worksheet.Cell(posy, 1).Value = item.Model;
                worksheet.Cell(posy, 2).Value = item.Storage;
                worksheet.Cell(posy, 3).Value = item.Condition;
                // A price written with a decimal point is stored as a number cell.
                worksheet.Cell(posy, 4).Value = item.Price;
                worksheet.Cell(posy, 5).Value = item.SKU;
                posy++;
            }

            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), filename);
            workbook.SaveAs(path);

        }
    }
}
