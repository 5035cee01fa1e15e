/*
 * Handles inserts, deletes and reads for the BackMarketSalesPricesFetching table through a shared
 * DBManager. Each entry's fields are turned into strings and paired with a fixed column list. Rows
 * are read back into BackMarketSalesPricesFetching objects one at a time or as a whole table.
 * GetLastEntryId lets a caller find the row id of an entry it has just created.
 */
using EigenbelegToolAlpha.Objects.Analytics;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class BackMarketSalesPricesFetchingDataService
    {
        private DBManager _dbManager;
        /// <summary>
        /// Column order must match the values list built in CreateEntry. The two are handed to
        /// DBManager as parallel arrays.
        /// </summary>
        private List<string> attributes = new List<string> { "Model", "Storage", "OpticalCondition", "Price", "Sku", "Date" };

        public BackMarketSalesPricesFetchingDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateEntry(BackMarketSalesPricesFetching entry)
        {
            // Date uses the "yyyy-MM-dd HH:mm:ss" text form. Price and Storage are turned into
            // text with plain ToString.
            List<string> values = new List<string>
            {
                entry.Model,
                entry.Storage.ToString(),
                entry.OpticalCondition,
                entry.Price.ToString(),
                entry.Sku,
                entry.Date.ToString("yyyy-MM-dd HH:mm:ss")
            };
            _dbManager.CreateEntry("BackMarketSalesPricesFetching", attributes.ToArray(), values.ToArray());
        }

        public void DeleteEntry(int id)
        {
            // Deletes the row with the given id through DBManager.deleteEntry, naming this table.
            _dbManager.deleteEntry(id, "BackMarketSalesPricesFetching");
        }

        public List<BackMarketSalesPricesFetching> GetAllEntries()
        {
            string query = "SELECT * FROM `BackMarketSalesPricesFetching`";
            DataTable dataTable = _dbManager.GetDataTable(query);
            List<BackMarketSalesPricesFetching> entries = new List<BackMarketSalesPricesFetching>();

            foreach (DataRow row in dataTable.Rows)
            {
                var entry = new BackMarketSalesPricesFetching
                {
                    Model = row["Model"].ToString(),
                    Storage = Convert.ToInt32(row["Storage"]),
                    OpticalCondition = row["OpticalCondition"].ToString(),
                    Price = Convert.ToDecimal(row["Price"]),
                    Sku = row["Sku"].ToString(),
                    Date = Convert.ToDateTime(row["Date"])
                };
                entries.Add(entry);
            }

            return entries;
        }

        public BackMarketSalesPricesFetching GetEntryById(int id)
        {
            // The id is an int, so it is placed directly in the query text.
            string query = $"SELECT * FROM `BackMarketSalesPricesFetching` WHERE `Id` = {id}";
            DataTable dataTable = _dbManager.GetDataTable(query);
            if (dataTable.Rows.Count > 0)
            {
                DataRow row = dataTable.Rows[0];
                // The Id column is used only in the WHERE clause. It is not copied into the
                // returned object.
                return new BackMarketSalesPricesFetching
                {
                    Model = row["Model"].ToString(),
                    Storage = Convert.ToInt32(row["Storage"]),
                    OpticalCondition = row["OpticalCondition"].ToString(),
                    Price = Convert.ToDecimal(row["Price"]),
                    Sku = row["Sku"].ToString(),
                    Date = Convert.ToDateTime(row["Date"])
                };
            }
            // Returned when no row has that id.
            return null;
        }

        /// <summary>
        /// Delegates to DBManager.GetLastInsertedId for this table. Call it right after CreateEntry
        /// to get the id of the new row.
        /// </summary>
        public int GetLastEntryId()
        {
            return _dbManager.GetLastInsertedId("BackMarketSalesPricesFetching");
        }
    }
}
