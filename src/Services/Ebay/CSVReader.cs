/*
 * Reads the first worksheet of a spreadsheet through a late-bound Excel automation instance and
 * turns its rows into order or stock objects. Each method starts its own Excel process, walks the
 * used range from a fixed header offset, and keeps only rows whose key cells hold values. The
 * workbook is closed without saving and Excel quits in a finally block, so this happens even when
 * reading throws.
 */
using System;
using System.Collections.Generic;
using EigenbelegToolAlpha.Objects;

namespace EigenbelegToolAlpha.Services.Ebay
{
    public class CSVReader
    {
        public List<EbayOrder> ReadFileOrders(string filePath)
        {
            List<EbayOrder> orders = new List<EbayOrder>();

            // Start Excel
            dynamic excelApp = Activator.CreateInstance(Type.GetTypeFromProgID("Excel.Application"));
            dynamic workbook = null;
            try
            {

            // Open the Excel file
            workbook = excelApp.Workbooks.Open(filePath);
            dynamic worksheet = workbook.Sheets[1];

            // Get used range
            dynamic usedRange = worksheet.UsedRange;
            // Cells indices are relative to the used range's top-left cell, so column 25 is the
            // sheet's column Y only when that range starts at A1.
            int rowCount = usedRange.Rows.Count;

            // Start from row 3 to skip headers
            for (int row = 3; row <= rowCount; row++)
            {
                // Rows missing either the SKU or the quantity cell are skipped rather than
                // failing.
                if (usedRange.Cells[row, 25].Value != null && usedRange.Cells[row, 27].Value != null)
                {
                    var order = new EbayOrder();

                    order.SKU = usedRange.Cells[row, 25].Value?.ToString();
                    // A numeric cell arrives as a double, which Convert.ToInt32 rounds to even, so
                    // 2.5 becomes 2.
                    order.Quantity = Convert.ToInt32(usedRange.Cells[row, 27].Value);

                    orders.Add(order);
                }
            }

            }
            finally
            {
                // Close everything
                if (workbook != null) workbook.Close(false);
                // If Open threw, workbook is still null, so only Quit runs.
                excelApp.Quit();
            }

            return orders;
        }

        public List<InventoryProduct> ReadFileStock(string filePath)
        {
            List<InventoryProduct> stocks = new List<InventoryProduct>();

            // Start Excel
            dynamic excelApp = Activator.CreateInstance(Type.GetTypeFromProgID("Excel.Application"));
            dynamic workbook = null;
            try
            {

            // Open the Excel file
            workbook = excelApp.Workbooks.Open(filePath);
            dynamic worksheet = workbook.Sheets[1];

            // Get used range
            dynamic usedRange = worksheet.UsedRange;
            int rowCount = usedRange.Rows.Count;

            // Start from row 2 to skip headers
            for (int row = 2; row <= rowCount; row++)
            {
                double? result = usedRange.Cells[row, 5]?.Value;

                // Rows with an empty or zero target stock are dropped.
                if (result != null && result != 0)
                {
                    var stock = new InventoryProduct();

                    stock.SKU = usedRange.Cells[row, 4].Value?.ToString();
                    stock.TargetStock = Convert.ToInt32(result);
                    stock.ActualStock = 0;

                    stocks.Add(stock);
                }
            }

            }
            finally
            {
                // Close everything
                if (workbook != null) workbook.Close(false);
                excelApp.Quit();
            }

            return stocks;
        }
    }
}
