/*
 * Stores scraped Back Market sales prices, with model, storage, optical condition, price, SKU and
 * timestamp, in the `BackMarketSalesPricesFetching` table and reads them back, one by one or all
 * at once, through the shared DBManager. Writes pair the attributes list with a value list of the
 * same order, and reads map each DataRow onto a BackMarketSalesPricesFetching object.
 */
using EigenbelegToolAlpha.Objects.Analytics;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class BackMarketSalesPricesFetchingDataService
    {
        /// <summary>
        /// Assigned in the constructor; all queries and writes go through it.
        /// </summary>
        private DBManager _dbManager;
        /// <summary>
        /// Column names for inserts; the value list in CreateEntry has to keep this order.
        /// </summary>
        private List<string> attributes = new List<string>
        {
            "Model", "Storage", "OpticalCondition", "Price", "Sku", "Date"
        };

        public BackMarketSalesPricesFetchingDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateEntry(BackMarketSalesPricesFetching entry)
        {
            List<string> content = new List<string>
            {
                entry.Model,
                entry.Storage.ToString(),
                entry.OpticalCondition,
                entry.Price.ToString(System.Globalization.CultureInfo.InvariantCulture),
                entry.Sku,
                entry.Date.ToString("yyyy-MM-dd HH:mm:ss")
            };

            // Values are matched to columns by position.
            _dbManager.CreateEntry("BackMarketSalesPricesFetching", attributes.ToArray(), content.ToArray());
        }

        public void DeleteEntry(int id)
        {
            // Deletes by the table's database id.
            _dbManager.deleteEntry(id, "BackMarketSalesPricesFetching");
        }

        public List<BackMarketSalesPricesFetching> GetAllEntries()
        {
            // Loads all rows with no filter or ordering.
            string query = "SELECT * FROM `BackMarketSalesPricesFetching`";
            DataTable dataTable = _dbManager.GetDataTable(query);

            List<BackMarketSalesPricesFetching> entriesList = new List<BackMarketSalesPricesFetching>();
            foreach (DataRow row in dataTable.Rows)
            {
                BackMarketSalesPricesFetching entry = new BackMarketSalesPricesFetching
                {
                    Model = row["Model"].ToString(),
                    Storage = Convert.ToInt32(row["Storage"]),
                    OpticalCondition = row["OpticalCondition"].ToString(),
                    Price = Convert.ToDecimal(row["Price"]),
                    Sku = row["Sku"].ToString(),
                    Date = Convert.ToDateTime(row["Date"])
                };
                entriesList.Add(entry);
            }
            return entriesList;
        }

        public BackMarketSalesPricesFetching GetEntryById(int id)
        {
            // The int id is formatted straight into the WHERE clause.
            string query = string.Format("SELECT * FROM `BackMarketSalesPricesFetching` WHERE `Id` = {0}", id);
            DataTable dataTable = _dbManager.GetDataTable(query);
            if (dataTable.Rows.Count > 0)
            {
                DataRow row = dataTable.Rows[0];
                // The returned entry does not carry the Id; only its data columns are filled.
                BackMarketSalesPricesFetching entry = new BackMarketSalesPricesFetching
                {
                    Model = row["Model"].ToString(),
                    Storage = Convert.ToInt32(row["Storage"]),
                    OpticalCondition = row["OpticalCondition"].ToString(),
                    Price = Convert.ToDecimal(row["Price"]),
                    Sku = row["Sku"].ToString(),
                    Date = Convert.ToDateTime(row["Date"])
                };
                return entry;
            }
            // No row with that id returns null.
            return null;
        }

        public int GetLastEntryId()
        {
            // Delegates to DBManager for the id of the latest insert into this table, such as the
            // row CreateEntry just added.
            return _dbManager.GetLastInsertedId("BackMarketSalesPricesFetching");
        }
    }
}
