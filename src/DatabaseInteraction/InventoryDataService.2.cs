/*
 * Reads and writes the Inventory table for Inventory objects through a DBManager given at
 * construction. Create and update send only the Quantity and SKU columns as parallel string
 * arrays, so Price is read back by the lookups but not written by these methods. Lookups by Id, by
 * SKU or for all rows each turn a DataTable into Inventory objects. A single-row lookup returns
 * null when nothing matches.
 */
using EigenbelegToolAlpha.Objects;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class InventoryDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// Order must line up with the values lists in CreateInventory and UpdateInventory. Adding
        /// a column here needs a matching value at the same position in both.
        /// </summary>
        private List<string> attributes = new List<string>
        {
            "Quantity",
            "SKU"
        };

        public InventoryDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateInventory(Inventory inventory)
        {
            // Quantity becomes text through int.ToString before DBManager receives it, for example
            // 12 becomes "12".
            List<string> values = new List<string>
            {
                inventory.Quantity.ToString(),
                inventory.SKU

            };

            dbManager.CreateEntry("Inventory", attributes.ToArray(), values.ToArray());
        }

        public void UpdateInventory(Inventory inventory)
        {
            List<string> values = new List<string>
            {
                inventory.Quantity.ToString(),
                inventory.SKU

            };

            // The row to change is chosen by inventory.Id, which is not one of the written
            // columns.
            dbManager.UpdateSpecificEntry("Inventory", attributes.ToArray(), values.ToArray(), inventory.Id);
        }

        public void DeleteInventory(int inventoryId)
        {
            dbManager.deleteEntry(inventoryId, "Inventory");
        }

        public List<Inventory> GetAllInventories()
        {
            string query = "SELECT * FROM `Inventory`";
            DataTable result = dbManager.GetDataTable(query);
            List<Inventory> inventories = new List<Inventory>();

            foreach (DataRow row in result.Rows)
            {
                // Convert.ToInt32 and Convert.ToDecimal throw on a DBNull in Id, Quantity or
                // Price, so one such row stops the whole list.
                Inventory inventory = new Inventory
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Quantity = Convert.ToInt32(row["Quantity"]),
                    SKU = row["SKU"].ToString(),
                    Price = Convert.ToDecimal(row["Price"])
                };
                inventories.Add(inventory);
            }

            return inventories;
        }

        public Inventory GetInventoryById(int inventoryId)
        {
            string query = $"SELECT * FROM `Inventory` WHERE `Id` = {inventoryId}";
            DataTable result = dbManager.GetDataTable(query);

            if (result.Rows.Count > 0)
            {
                DataRow row = result.Rows[0];
                // Id comes from the argument rather than the row, and only the first matching row
                // is read.
                Inventory inventory = new Inventory
                {
                    Id = inventoryId,
                    Quantity = Convert.ToInt32(row["Quantity"]),
                    SKU = row["SKU"].ToString(),
                    Price = Convert.ToDecimal(row["Price"]),

                };
                return inventory;
            }

            return null;
        }

        public Inventory GetInventoryBySKU(string sku)
        {
            // The SKU is escaped with MySqlHelper before being placed between single quotes. A
            // null SKU becomes an empty string, so it matches rows whose SKU is empty.
            string query = "SELECT * FROM `Inventory` WHERE `SKU` = '" + MySqlHelper.EscapeString(sku ?? string.Empty) + "'";
            DataTable result = dbManager.GetDataTable(query);

            if (result.Rows.Count > 0)
            {
                DataRow row = result.Rows[0];
                // Unlike GetInventoryById, Id is read from the row, since the caller gave only the
                // SKU. If several rows share the SKU, only the first one returned is used.
                Inventory inventory = new Inventory
                {
                    Id = Convert.ToInt32(row["Id"]),
                    
                    Quantity = Convert.ToInt32(row["Quantity"]),
                    SKU = row["SKU"].ToString(),
                    Price = Convert.ToDecimal(row["Price"]),

                };
                return inventory;
            }

            return null;
        }

        public int GetLastInventoryId()
        {
            return dbManager.GetLastInsertedId("Inventory");
        }


    }
}
