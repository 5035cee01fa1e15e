/*
 * Reads a spreadsheet through ExcelManager into a DataTable and maps each row to one
 * BuyBackListingEntry, keeping sheet order. Columns are read by fixed snake_case header names,
 * such as product_id and price_to_win. Text columns are copied as their string form. The price
 * columns become null when the cell reads "None", and is_buybox is converted to a bool. The caller
 * gets a plain list; nothing is written back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Services.Mail;
using EigenbelegToolAlpha.Services.ModelServices.Inventory;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// One row of the buy-back listing sheet. Price, BuyboxPrice and PriceToWin are null exactly
    /// when the sheet cell holds the text "None".
    /// </summary>
    public class BuyBackListingEntry
    {
        public string ProductId { get; set; }
        public string ProductUuid { get; set; }
        public string ListingId { get; set; }
        public string Market { get; set; }
        public decimal? Price { get; set; }
        public string Sku { get; set; }
        public string GradeCode { get; set; }
        public string Grade { get; set; }
        public string Category { get; set; }
        public string Brand { get; set; }
        public string Model { get; set; }
        public string Storage { get; set; }
        public decimal? BuyboxPrice { get; set; }
        public bool IsBuybox { get; set; }
        public string Status { get; set; }
        public decimal? PriceToWin { get; set; }
        public string Title { get; set; }
    }

    public class BuyBackListingExcelReader
    {
        public List<BuyBackListingEntry> ReadExcelFile(string filePath)
        {
            var excelManager = new ExcelManager();

            DataTable dataTable = excelManager.ReadDataFromExcel(filePath);
            List<BuyBackListingEntry> allEntries = new List<BuyBackListingEntry>();

            // A sheet with no data rows yields an empty list, never null.
            if (dataTable.Rows.Count > 0)
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    // Every named column must exist, or the DataRow indexer throws. A price cell
                    // that is neither "None" nor numeric makes Convert.ToDecimal throw, and so
                    // does an empty cell. For example, "None" gives null, while "199.9" is parsed
                    // with the current culture's separators. is_buybox must hold a value that
                    // Convert.ToBoolean accepts, such as True or False.
                    var entry = new BuyBackListingEntry
                    {
                        ProductId = row["product_id"].ToString(),
                        ProductUuid = row["product_uuid"].ToString(),
                        ListingId = row["listing_id"].ToString(),
                        Market = row["market"].ToString(),
                        Price = row["price"].ToString() == "None" ? null : (decimal?)Convert.ToDecimal(row["price"]),
                        Sku = row["sku"].ToString(),
                        GradeCode = row["grade_code"].ToString(),
                        Grade = row["grade"].ToString(),
                        Category = row["category"].ToString(),
                        Brand = row["brand"].ToString(),
                        Model = row["model"].ToString(),
                        Storage = row["storage"].ToString(),
                        BuyboxPrice = row["buybox_price"].ToString() == "None" ? null : (decimal?)Convert.ToDecimal(row["buybox_price"]),
                        IsBuybox = Convert.ToBoolean(row["is_buybox"]),
                        Status = row["status"].ToString(),
                        PriceToWin = row["price_to_win"].ToString() == "None" ? null : (decimal?)Convert.ToDecimal(row["price_to_win"]),
                        Title = row["title"].ToString()
                    };

                    allEntries.Add(entry);
                }
            }

            return allEntries;
        }
    }
}
