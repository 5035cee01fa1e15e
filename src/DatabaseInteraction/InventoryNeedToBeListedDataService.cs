/*
 * Tracks per-SKU listing flags in the InventoryNeedToBeListed table: writes store the SKU with
 * IsListed encoded as "1" or "0", and reads convert the stored flag back with Convert.ToBoolean.
 * GetInventoryList builds on GetAllInventory, turning the raw DataTable into objects, while
 * GetInventoryById runs its own filtered query.
 */
using EigenbelegToolAlpha.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    // Service class for CRUD operations on InventoryNeedToBeListed
    public class InventoryNeedToBeListedDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// Paired by position with the values arrays in the create and update methods, so SKU must
        /// stay first and IsListed second.
        /// </summary>
        private List<string> attributes = new List<string>
        {
             "SKU", "IsListed"
        };
        // Constructor
        public InventoryNeedToBeListedDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }
        #region CRUD

        // Create a new entry
        public void CreateInventory(InventoryNeedToBeListed inventory)
        {
            // The boolean is sent as the text "1" or "0" rather than "True" or "False".
            var values = new List<string>
            {
                 inventory.SKU, inventory.IsListed ? "1" : "0"
            };


            dbManager.CreateEntry("InventoryNeedToBeListed", attributes.ToArray(), values.ToArray());
        }

        // Update an existing entry
        public void UpdateInventory(InventoryNeedToBeListed inventory)
        {
            var values = new List<string>
            {

               inventory.SKU, inventory.IsListed ? "1" : "0"
            };
            // Rewrites SKU and IsListed of the row whose Id is inventory.Id.
            dbManager.UpdateSpecificEntry("InventoryNeedToBeListed", attributes.ToArray(), values.ToArray(),inventory.Id);
        }

        // Delete an entry
        public void DeleteInventory(int id)
        {
            dbManager.deleteEntry(id, "InventoryNeedToBeListed");
        }
        #endregion
        #region GetFromDb

        // Get all entries
        public DataTable GetAllInventory()
        {
            // Returns the raw table; GetInventoryList maps it into objects, reading only Id, SKU
            // and IsListed.
            string query = $"SELECT * FROM `InventoryNeedToBeListed`";
            return dbManager.GetDataTable(query);


        }
        public List<InventoryNeedToBeListed> GetInventoryList()
        {
            var dataTable = GetAllInventory();
            var items = new List<InventoryNeedToBeListed>();

            foreach (DataRow row in dataTable.Rows)
            {
                // A DBNull in Id or IsListed makes Convert throw, while a DBNull SKU becomes an
                // empty string through ToString.
                items.Add(new InventoryNeedToBeListed
                {
                    Id = Convert.ToInt32(row["Id"]),

                    SKU = row["SKU"].ToString(),
                    IsListed = Convert.ToBoolean(row["IsListed"]),
                   


                });
            }

            return items;
        }

        // Get entry by ID
        public InventoryNeedToBeListed GetInventoryById(int id)
        {
            string query = $"SELECT * FROM `InventoryNeedToBeListed` WHERE `Id` = {id}";
            DataTable result = dbManager.GetDataTable(query);

            // Return null if no entries are found
            if (result.Rows.Count > 0)
            {
                // Only the first matching row is used; null is returned at the end when the Id is
                // absent.
                DataRow row = result.Rows[0];

                // Return an InventoryNeedToBeListed object with values from the DataRow
                return new InventoryNeedToBeListed
                {

                    Id = id,
                    SKU = row["SKU"].ToString(),
                    IsListed = Convert.ToBoolean(row["IsListed"])

                };
            }
            return null;
        }


        // Get the ID of the last created entry
        public int GetLastInventoryId()
        {
            return dbManager.GetLastInsertedId("InventoryNeedToBeListed");
        }
        #endregion
    }
}
