/*
 * Persists SalesCycle analytics records in the SalesCycle table. Each write flattens a SalesCycle
 * into strings in the column order of attributes, and each read turns DataTable rows back into
 * typed objects with Convert. Updates and deletes target a row by its Id. GetLastInsetedId asks
 * DBManager for the table's last inserted Id, since CreateSalesCycle returns nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EigenbelegToolAlpha.Objects.Analytics;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class SalesCycleDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// Seven column names in write order. The values lists in CreateSalesCycle and
        /// UpdateSalesCycle are positional, so adding a column means adding its value at the same
        /// index in both lists.
        /// </summary>
        private List<string> attributes = new List<string>() { "Model", "Storage", "Color", "SalesCycleInDays", "DeviceId", "OrderlineId", "DateShipped" };

        public SalesCycleDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateSalesCycle(SalesCycle salesCycle)
        {
            // Integers go out through plain ToString(). DateShipped uses a 24-hour pattern, so
            // 2:05:09 PM becomes 14:05:09 in the time part.
            List<string> values = new List<string>() {
                salesCycle.Model,
                salesCycle.Storage.ToString(),
                salesCycle.Color,
                salesCycle.SalesCycleInDays.ToString(),
                salesCycle.DeviceId.ToString(),
                salesCycle.OrderlineId.ToString(),
                salesCycle.DateShipped.ToString("yyyy-MM-dd HH:mm:ss")
            };
            dbManager.CreateEntry("SalesCycle", attributes.ToArray(), values.ToArray());
        }

        public void UpdateSalesCycle(SalesCycle salesCycle)
        {
            List<string> values = new List<string>() {
                salesCycle.Model,
                salesCycle.Storage.ToString(),
                salesCycle.Color,
                salesCycle.SalesCycleInDays.ToString(),
                salesCycle.DeviceId.ToString(),
                salesCycle.OrderlineId.ToString(),
                salesCycle.DateShipped.ToString("yyyy-MM-dd HH:mm:ss")
            };
            // Uses the same value layout as CreateSalesCycle, plus salesCycle.Id to choose the row
            // to overwrite.
            dbManager.UpdateSpecificEntry("SalesCycle", attributes.ToArray(), values.ToArray(), salesCycle.Id);
        }

        public void DeleteSalesCycle(int salesCycleId)
        {
            dbManager.deleteEntry(salesCycleId, "SalesCycle");
        }

        public List<SalesCycle> GetAllSalesCycles()
        {
            string query = "SELECT * FROM `SalesCycle`";
            DataTable data = dbManager.GetDataTable(query);
            List<SalesCycle> salesCycles = new List<SalesCycle>();
            // Each integer column goes through Convert.ToInt32 and DateShipped through
            // Convert.ToDateTime. A NULL in any of these columns throws InvalidCastException and
            // aborts the whole list.
            foreach (DataRow row in data.Rows)
            {
                salesCycles.Add(new SalesCycle
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Model = row["Model"].ToString(),
                    Storage = Convert.ToInt32(row["Storage"]),
                    Color = row["Color"].ToString(),
                    SalesCycleInDays = Convert.ToInt32(row["SalesCycleInDays"]),
                    DeviceId = Convert.ToInt32(row["DeviceId"]),
                    OrderlineId = Convert.ToInt32(row["OrderlineId"]),
                    DateShipped = Convert.ToDateTime(row["DateShipped"])
                });
            }
            return salesCycles;
        }

        public SalesCycle GetSalesCycleById(int salesCycleId)
        {
            // salesCycleId is an int, so it is interpolated as a plain number without quotes.
            string query = $"SELECT * FROM `SalesCycle` WHERE `Id` = {salesCycleId}";
            DataTable data = dbManager.GetDataTable(query);
            if (data.Rows.Count > 0)
            {
                DataRow row = data.Rows[0];
                // Id is taken from the argument rather than from the row, because the WHERE clause
                // matched on exactly that value.
                return new SalesCycle
                {
                    Id = salesCycleId,
                    Model = row["Model"].ToString(),
                    Storage = Convert.ToInt32(row["Storage"]),
                    Color = row["Color"].ToString(),
                    SalesCycleInDays = Convert.ToInt32(row["SalesCycleInDays"]),
                    DeviceId = Convert.ToInt32(row["DeviceId"]),
                    OrderlineId = Convert.ToInt32(row["OrderlineId"]),
                    DateShipped = Convert.ToDateTime(row["DateShipped"])
                };
            }
            // Null when no row has this Id.
            return null;
        }

        /// <summary>
        /// Returns DBManager.GetLastInsertedId for "SalesCycle". Within this class, it is the only
        /// way to learn an Id after CreateSalesCycle.
        /// </summary>
        public int GetLastInsetedId()
        {
            return dbManager.GetLastInsertedId("SalesCycle");
        }
    }
}
