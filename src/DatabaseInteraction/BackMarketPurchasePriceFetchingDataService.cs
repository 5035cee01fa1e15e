/*
 * Records and looks up Back Market purchase prices per model, storage size and grade in the
 * `BackMarketPurchasePriceFetching` table, through the shared DBManager. Grades go in as the
 * enum's text and come back by looking that text up in GradeCodeTranslation.saleConvertExcel. The
 * single-price lookup returns the newest entry for the German market only.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.Objects.Analytics;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Calculation;
using MySql.Data.MySqlClient;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class BackMarketPurchasePriceFetchingDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// Column order that the content list in CreatePriceEntry must follow.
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
            List<string> content = new List<string>
            {
                priceEntry.Model,
                priceEntry.Storage.ToString(),
                priceEntry.Grade.ToString(),
                priceEntry.Price.ToString(System.Globalization.CultureInfo.InvariantCulture),
                priceEntry.Market,
                priceEntry.Date.ToString("yyyy-MM-dd HH:mm:ss")
            };
            _dbManager.CreateEntry("BackMarketPurchasePriceFetching", attributes.ToArray(), content.ToArray());
        }

        /// <summary>
        /// Reads every stored price, of all markets and dates, with no ordering.
        /// </summary>
        public List<BackMarketPurchasePriceFetching> GetAllPrices()
        {
            string query = "SELECT * FROM `BackMarketPurchasePriceFetching`";
            DataTable dataTable = _dbManager.GetDataTable(query);
            var pricesList = new List<BackMarketPurchasePriceFetching>();

            foreach (DataRow row in dataTable.Rows)
            {
                pricesList.Add(new BackMarketPurchasePriceFetching
                {
                    Model = row["Model"].ToString(),
                    Storage = Convert.ToInt32(row["Storage"]),
                    Grade = GradeCodeTranslation.saleConvertExcel[row["Grade"].ToString()],
                    Price = Convert.ToDecimal(row["Price"]),
                    Market = row["Market"].ToString(),
                    Date = Convert.ToDateTime(row["Date"])
                });
            }
            return pricesList;
        }

        public BackMarketPurchasePriceFetching GetPriceByModelStorageAndGrade(string model, int storage, BuyBackGradeDefinition.Grade grade)
        {
            // The model is escaped so quotes inside it can't end the string literal; a null model
            // is treated as an empty name.
            string safeModel = MySqlHelper.EscapeString(model ?? string.Empty);
            // The grade's enum name is used, matching how CreatePriceEntry wrote it.
            string safeGrade = MySqlHelper.EscapeString(grade.ToString());
            // Results are limited to the 'de-de' market and sorted newest first, so row 0 is the
            // latest price.
            string query = $@"
                SELECT * 
                FROM `BackMarketPurchasePriceFetching` 
                WHERE `Model` = '{safeModel}' 
                  AND `Storage` = {storage} 
                  AND `Grade` = '{safeGrade}'
                  AND `Market` = 'de-de'
                ORDER BY `Date` DESC";
            DataTable dataTable = _dbManager.GetDataTable(query);

            // No match for that model, storage and grade in that market gives null.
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

            return null;
        }
    }
}
