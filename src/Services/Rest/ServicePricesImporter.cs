/*
 * Imports repair-service prices from the first sheet of an Excel workbook into the database.
 * Execute calls ReadExcelFile, which opens the workbook through Excel interop and collects model
 * and price pairs. Each pair is then stored as a RepairServiceDetails with the service and quality
 * given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

namespace EigenbelegToolAlpha.Services.Rest
{
    public class ServicePricesImporter
    {
        private RepairServiceDetailsService _repairServiceDetailsService;
        private DBManager dBManager = new DBManager();
        string _filePath;
        String _service;
        String _quality;
        /// <summary>
        /// The service and quality passed here are applied to every row that is imported.
        /// </summary>
        public ServicePricesImporter(string filePath, string service, string quality)
        {
            _repairServiceDetailsService = new RepairServiceDetailsService(dBManager);
            _filePath = filePath;
            _service = service;
            _quality = quality;
        }

        public void Execute()
        {
            // The whole sheet is read before anything is stored, so a read error means no rows are
            // added.
            var inputList = ReadExcelFile();
            foreach (var row in inputList)
            {
                _repairServiceDetailsService.AddRepairServiceDetails(new RepairServiceDetails()
                {
                    Model = row.Model,
                    Name = _service,
                    Quality = _quality,
                    Details = "",
                    Price = row.Price,
                    SpecialInformation = ""
                });
            }
        }

        private List<ExcelInput> ReadExcelFile()
        {
            List<ExcelInput> excelInputList = new List<ExcelInput>();
            dynamic excelApp = new Excel.Application();
            dynamic excelWorkbook = excelApp.Workbooks.Open(_filePath);
            dynamic excelWorksheet = excelWorkbook.Sheets[1];
            dynamic excelRange = excelWorksheet.UsedRange;

            // Cells below are indexed relative to the used range's top-left cell, and the first
            // row is treated as a header.
            int rowCount = excelRange.Rows.Count;

            try
            {
            // Start reading from row 2
            for (int row = 2; row <= rowCount; row++)
            {
                // The price cell decides the skip; a "-" entry means no service for that model. A
                // row with a blank cell in column 1 or 2 has a null Value and is skipped.
                if (excelRange.Cells[row, 1].Value == null || excelRange.Cells[row, 2].Value == null)
                    continue;
                if ((string)excelRange.Cells[row, 2].Value.ToString() != "-")
                {
                    ExcelInput input = new ExcelInput();

                    input.Model = excelRange.Cells[row, 1].Value.ToString();

                    // The cell text is converted with the current culture. For example, "12,50 €"
                    // becomes "12,50", which a German culture parses as 12.50. Text that cannot be
                    // parsed throws and ends the whole read.
                    decimal _price = Convert.ToDecimal(excelRange.Cells[row, 2].Value.ToString()
                        .Replace(" €", "").Trim());
                    input.Price = _price;

                    excelInputList.Add(input);
                }
                
            }

            }
            finally
            {
            // Close and Quit run even if a row throws, so Excel does not keep running.
            excelWorkbook.Close();
            excelApp.Quit();
            }

            return excelInputList;
        }
    }
}
