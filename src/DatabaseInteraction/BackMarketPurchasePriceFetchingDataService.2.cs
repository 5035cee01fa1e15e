/*
 * Reads and writes rows of the BackMarketPurchasePriceFetching table through a shared DBManager.
 * CreatePriceEntry turns each field into a string and passes it with the fixed column list.
 * GetAllPrices turns every row back into an object. GetPriceByModelStorageAndGrade returns only
 * the newest row for one model, storage and grade on the de-de market, or null if there is none.
 */
using EigenbelegToolAlpha.Calculation;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.Analytics;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using static EigenbelegToolAlpha.ConstsAndEnums.BuyBackGradeDefinition;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class BackMarketPurchasePriceFetchingDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// Column names for inserts. Their order must match the order of the values list in
        /// CreatePriceEntry, because DBManager.CreateEntry receives the two as parallel arrays.
        /// </summary>
        private readonly List<string> attributes = new List<string>
        {
            "Model", "Storage", "Grade", "Price", "Market", "Date"
        };

        public BackMarketPurchasePriceFetchingDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreatePriceEntry(BackMarketPurchasePriceFetching priceEntry)
        {
            // Grade is stored as the enum member name from ToString. Date is formatted as
            // "yyyy-MM-dd HH:mm:ss" so the column gets a full date-time text.
            List<string> values = new List<string>
            {
                priceEntry.Model,
                priceEntry.Storage.ToString(),
                priceEntry.Grade.ToString(),
                priceEntry.Price.ToString(),
                priceEntry.Market,
                priceEntry.Date.ToString("yyyy-MM-dd HH:mm:ss")
            };

            _dbManager.CreateEntry("BackMarketPurchasePriceFetching", attributes.ToArray(), values.ToArray());
        }

        public List<BackMarketPurchasePriceFetching> GetAllPrices()
        {
            // Loads the whole table with no filter, so the result grows with the number of stored
            // fetches.
            string query = "SELECT * FROM `BackMarketPurchasePriceFetching`";
            DataTable dataTable = _dbManager.GetDataTable(query);
            List<BackMarketPurchasePriceFetching> prices = new List<BackMarketPurchasePriceFetching>();

            foreach (DataRow row in dataTable.Rows)
            {
                var price = new BackMarketPurchasePriceFetching
                {
                    Model = row["Model"].ToString(),
                    Storage = Convert.ToInt32(row["Storage"]),
                    Grade = (Grade)Convert.ToInt32(row["Grade"]),
                    Price = Convert.ToDecimal(row["Price"]),
                    Market = row["Market"].ToString(),
                    Date = Convert.ToDateTime(row["Date"])
                };

                prices.Add(price);
            }

            return prices;
        }

        public BackMarketPurchasePriceFetching GetPriceByModelStorageAndGrade(string model, int storage, BuyBackGradeDefinition.Grade grade)
        {
            // The model is passed through MySqlHelper.EscapeString because it is placed inside a
            // quoted SQL literal. A null model stays null, and string interpolation turns that
            // into an empty string, which gives the condition `Model` = ''.
            string escapedModel = model == null ? null : MySqlHelper.EscapeString(model);
            // Storage is an int and grade is an enum name, so both go into the query as they are.
            // The market is fixed to de-de. Sorting by Date descending puts the latest fetch in
            // row 0.
            string query = $@"
                SELECT * 
                FROM `BackMarketPurchasePriceFetching` 
                WHERE `Model` = '{escapedModel}' 
                  AND `Storage` = {storage} 
                  AND `Grade` = '{grade.ToString()}'
                  AND `Market` = 'de-de'
                ORDER BY `Date` DESC";

            DataTable dataTable = _dbManager.GetDataTable(query);
            if (dataTable.Rows.Count > 0)
            {
                DataRow row = dataTable.Rows[0];
                return new BackMarketPurchasePriceFetching
                {
                    Model = row["Model"].ToString(),
                    Storage = Convert.ToInt32(row["Storage"]),
                    Grade = GradeCodeTranslation.saleConvertExcel[row["Grade"].ToString()],
                    Price = Convert.ToDecimal(row["Price"]),
                    Market = row["Market"].ToString(),
                    Date = Convert.ToDateTime(row["Date"])
                };
            }

            // Returned when no row matches, so callers must check for null.
            return null;
        }
    }
}
