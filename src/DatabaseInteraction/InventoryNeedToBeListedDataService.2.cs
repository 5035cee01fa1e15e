/*
 * Records SKUs and whether each has been listed, in the InventoryNeedToBeListed table, with the
 * DBManager from the constructor doing the database work. Writes encode IsListed as the text "1"
 * or "0" next to the SKU, in the column order of attributes. Reads turn the stored flag back into
 * a bool with Convert.ToBoolean, and the list read and the by-Id read share that mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class InventoryNeedToBeListedDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// SKU comes first and IsListed second. Both value lists build their entries in this same
        /// order.
        /// </summary>
        private List<string> attributes = new List<string>() { "SKU", "IsListed" };

        public InventoryNeedToBeListedDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateInventory(InventoryNeedToBeListed inventory)
        {
            // The flag is written as the text "1" for true and "0" for false.
            List<string> values = new List<string>
            {
                inventory.SKU,
                inventory.IsListed ? "1" : "0"
            };
            dbManager.CreateEntrySafe("InventoryNeedToBeListed", attributes.ToArray(), values.ToArray());
        }

        public void UpdateInventory(InventoryNeedToBeListed inventory)
        {
            List<string> values = new List<string>
            {
                inventory.SKU,
                inventory.IsListed ? "1" : "0"
            };
            dbManager.UpdateSpecificEntrySafe("InventoryNeedToBeListed", attributes.ToArray(), values.ToArray(), inventory.Id);
        }

        public void DeleteInventory(int id)
        {
            dbManager.deleteEntry(id, "InventoryNeedToBeListed");
        }

        public DataTable GetAllInventory()
        {
            string query = "SELECT * FROM `InventoryNeedToBeListed`";
            return dbManager.GetDataTable(query);
        }

        public List<InventoryNeedToBeListed> GetInventoryList()
        {
            DataTable dt = GetAllInventory();
            List<InventoryNeedToBeListed> inventories = new List<InventoryNeedToBeListed>();

            // An empty table gives an empty list. A NULL IsListed or Id makes the conversion throw
            // and ends the loop.
            foreach (DataRow row in dt.Rows)
            {
                InventoryNeedToBeListed item = new InventoryNeedToBeListed
                {
                    Id = Convert.ToInt32(row["Id"]),
                    SKU = row["SKU"].ToString(),
                    IsListed = Convert.ToBoolean(row["IsListed"])
                };
                inventories.Add(item);
            }
            return inventories;
        }

        public InventoryNeedToBeListed GetInventoryById(int id)
        {
            string query = $"SELECT * FROM `InventoryNeedToBeListed` WHERE `Id` = {id}";
            DataTable dt = dbManager.GetDataTable(query);
            // Returns null when no row matches.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                return new InventoryNeedToBeListed
                {
                    Id = id,
                    SKU = row["SKU"].ToString(),
                    IsListed = Convert.ToBoolean(row["IsListed"])
                };
            }
            return null;
        }

        public int GetLastInventoryId()
        {
            return dbManager.GetLastInsertedId("InventoryNeedToBeListed");
        }
    }
}
