/*
 * Turns every row of the table returned by ExcelManager.ReadDataFromExcel into an ExportObject and
 * returns them in row order. Text columns are copied as strings, while price and buybox price
 * become null when the cell text is "None".
 */
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.Cashflow
{
    public class ReadCSVExportBuyback
    {
        public List<ExportObject> ReadExcelFile(string filePath)
        {
            var myTool = new ExcelManager();
            var dt = myTool.ReadDataFromExcel(filePath);

            var exportObjects = new List<ExportObject>();

            // With no rows the method returns an empty list, not null.
            if (dt.Rows.Count > 0)
            {
                foreach(System.Data.DataRow row in dt.Rows)
                {
                    // Every column named here must exist in the table, or the DataRow indexer
                    // throws. A price cell that is neither "None" nor a number makes
                    // Convert.ToDecimal throw, and the number is read using the current culture.
                    var exportObject = new ExportObject
                    {
                        ProductId = row["product_id"].ToString(),
                        ProductUuid = row["product_uuid"].ToString(),
                        ListingId = row["listing_id"].ToString(),
                        Market = row["market"].ToString(),
                        Price = row["price"].ToString() != "None" ?  Convert.ToDecimal(row["price"]) : (decimal?)null,
                        Sku = row["sku"].ToString(),
                        GradeCode = row["grade_code"].ToString(),
                        Grade = row["grade"].ToString(),
                        Category = row["category"].ToString(),
                        Brand = row["brand"].ToString(),
                        Model = row["model"].ToString(),
                        Storage = row["storage"].ToString(),
                        BuyboxPrice = row["buybox_price"].ToString() != "None" ? Convert.ToDecimal(row["buybox_price"]) : (decimal?)null,
                        IsBuybox = Convert.ToBoolean(row["is_buybox"]),
                        Status = row["status"].ToString(),
                    };
                    exportObjects.Add(exportObject);
                }
            }

            return exportObjects;
        }
    }
}
