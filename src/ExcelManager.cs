using ClosedXML.Excel;
using EigenbelegToolAlpha.Services.Rest.BMCommissionRefund;
using ExcelDataReader;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace EigenbelegToolAlpha
{
    /// <summary>
    /// Reads Excel and CSV files into tables and writes the commission refund list.
    /// </summary>
    public class ExcelManager
    {
        /// <summary>
        /// Reads the first sheet of an .xlsx/.xls file or a CSV file (separator ';' or ','); the first row gives the
        /// column names.
        /// </summary>
        public DataTable ReadDataFromExcel(string path)
        {
            DataTable table = new DataTable();
            using (var stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = Path.GetExtension(path).ToLower() == ".csv" ? ExcelReaderFactory.CreateCsvReader(stream) : ExcelReaderFactory.CreateReader(stream))
            {
                bool header = true;
                while (reader.Read())
                {
                    if (header)
                    {
                        for (int i = 0; i < reader.FieldCount; i++) table.Columns.Add(Convert.ToString(reader.GetValue(i)), typeof(object));
                        header = false;
                        continue;
                    }
                    DataRow row = table.NewRow();
                    for (int i = 0; i < table.Columns.Count && i < reader.FieldCount; i++) row[i] = reader.GetValue(i) ?? DBNull.Value;
                    table.Rows.Add(row);
                }
            }
            return table;
        }

        /// <summary>
        /// Writes the orders to claim to "BM Commission Refund.xlsx" on the desktop, sheet "Commission refunds".
        /// </summary>
        public void CreateNewExcelFileCommissionRefund(List<BMCommissionRefundOutput> data)
        {
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.AddWorksheet("Commission refunds");
                sheet.Cell(1, 1).Value = "OrderId";
                sheet.Cell(1, 2).Value = "Comment";
                sheet.Cell(1, 3).Value = "Proof";
                for (int i = 0; i < data.Count; i++)
                {
                    sheet.Cell(i + 2, 1).SetValue(data[i].OrderId);
                    sheet.Cell(i + 2, 2).SetValue(data[i].Comment);
                    sheet.Cell(i + 2, 3).SetValue(data[i].Proof);
                }
                workbook.SaveAs(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "BM Commission Refund.xlsx"));
            }
        }
    }
}
