/*
 * Stores and reads stock records in the Inventory table through DBManager, mapping Inventory
 * objects to string arrays on write and DataRows back to objects on read. Writes pair the
 * attributes list with values by position, and prices are normalized to a dot decimal separator.
 * Every read path sets Category to "Uncategorized" when the column is absent or null. SKU lookups
 * escape the value before it is placed in the quoted query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.Objects;
using System.Linq;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class InventoryDataService
    {
        private DBManager dbManager;
        // Define the attributes for the inventory table
        private List<string> attributes = new List<string>
        {

               "Quantity","SKU", "Category", "Price"
       

        };

        // Constructor
        public InventoryDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        // Create a new entry in the Inventory table
        public void CreateInventory(Inventory inventory)
        {
            // Values must stay in the order Quantity, SKU, Category, Price to line up with the
            // attributes list. Price is formatted with the current culture and then commas become
            // dots, so under a comma-decimal culture 12,50 is sent as "12.50".
            var values = new List<string>
            {
          
                 inventory.Quantity.ToString(),
                 inventory.SKU,
             inventory.Category,
                 inventory.Price.ToString().Replace(",",".")
             

            };

          
            dbManager.CreateEntry("Inventory", attributes.ToArray(), values.ToArray());
        }

        // Update an existing entry in the Inventory table
        public void UpdateInventory(Inventory inventory)
        {
            var values = new List<string>
            {
             
                inventory.Quantity.ToString(),
                inventory.SKU,
                   inventory.Category,
                inventory.Price.ToString().Replace(",",".")
                

            };
            // Updates the row whose Id is inventory.Id; the Id is not written.
            dbManager.UpdateSpecificEntry("Inventory", attributes.ToArray(), values.ToArray(), inventory.Id);
        }

        // Delete an entry in the Inventory table
        public void DeleteInventory(int inventoryId)
        {

            dbManager.deleteEntry(inventoryId, "Inventory");
        }

        // Get all entries in the Inventory table
        public List<Inventory> GetAllInventories()
        {
            string query = $"SELECT * FROM `Inventory`";
            DataTable result = dbManager.GetDataTable(query);
            List<Inventory> inventoryList = new List<Inventory>();

            foreach (DataRow row in result.Rows)
            {
               
              // Category falls back to "Uncategorized" when the result has no Category column or
              // the value is DBNull; Quantity and Price are converted directly, so a DBNull there
              // makes Convert throw.
              inventoryList.Add(new Inventory
                    {
                        Id = Convert.ToInt32(row["Id"]),
                         
                        Quantity = Convert.ToInt32(row["Quantity"]),
                        SKU = row["SKU"].ToString(),

                    Price = Convert.ToDecimal(row["Price"]),
                    Category = row.Table.Columns.Contains("Category") && row["Category"] != DBNull.Value
             ? row["Category"].ToString()
             : "Uncategorized"

            });

                
            }

            return inventoryList;
        }

        // Get entry in the Inventory table by ID
        public Inventory GetInventoryById(int inventoryId)
        {
            string query = $"SELECT * FROM `Inventory` WHERE `Id` = {inventoryId}";
            DataTable result = dbManager.GetDataTable(query);
            // Only the first matching row is used; null is returned when the Id is absent.
            if (result.Rows.Count > 0)
            {
                DataRow row = result.Rows[0];
                return new Inventory
                {
                    Id = inventoryId,
               
                    Quantity = Convert.ToInt32(row["Quantity"]),
                    SKU = row["SKU"].ToString(),

                       
                       Price = Convert.ToDecimal(row["Price"]),

                               Category = row.Table.Columns.Contains("Category") && row["Category"] != DBNull.Value
           ? row["Category"].ToString()
                        : "Uncategorized"
                };
            }
            return null;
        }

        // Get entry in the Inventory table by SKU
        public Inventory GetInventoryBySKU(string sku)
        {
            // EscapeSql turns the SKU A'1 into A\'1 inside the quoted literal; a null SKU
            // interpolates as an empty string, so the query matches ''.
            string query = $"SELECT * FROM `Inventory` WHERE `SKU` = '{EscapeSql(sku)}'";
            DataTable result = dbManager.GetDataTable(query);
            if (result.Rows.Count > 0)
            {
                // If several rows share the SKU, only the first one returned is used.
                DataRow row = result.Rows[0];
                return new Inventory
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Quantity = Convert.ToInt32(row["Quantity"]),
                    SKU = row["SKU"].ToString(),

                    Price = Convert.ToDecimal(row["Price"]),
                    Category = row.Table.Columns.Contains("Category") && row["Category"] != DBNull.Value
             ? row["Category"].ToString()
                           : "Uncategorized"

                 
                };
            }
            return null;
        }

        // Get the ID of the last created entry
        public int GetLastInventoryId()
        {
            return dbManager.GetLastInsertedId("Inventory");
        }

        // Escapes a value for use inside a quoted SQL string literal
        private static string EscapeSql(string value)
        {
            // Backslashes are doubled before quotes are escaped; in the reverse order the
            // backslash added for each quote would be doubled too. Example: a\b'c becomes a\\b\'c.
            return value?.Replace("\\", "\\\\").Replace("'", "\\'");
        }
    }
}
