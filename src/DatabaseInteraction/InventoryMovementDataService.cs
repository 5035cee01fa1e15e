/*
 * Records stock movements in the InventoryMovement table and reads them back, turning each row
 * into an InventoryMovement with Change and InventoryId parsed as integers and DateCreated as a
 * date. Writes go through DBManager with values paired by position against the attributes list,
 * and reads issue plain SELECT queries.
 */
using EigenbelegToolAlpha.Objects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class InventoryMovementDataService
    {

        private DBManager dbManager;
        // Define the attributes for the table
        private List<string> attributes = new List<string>
        {

                "Trigger", "Change", "InventoryId","DateCreated"

        };

        // Constructor
        public InventoryMovementDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        // Create a new entry in the InventoryMovement table
        public void CreateInventoryMovement(InventoryMovement movement)
        {
            // Order must match Trigger, Change, InventoryId, DateCreated; DateCreated is written
            // to the second, so sub-second precision is lost.
            var values = new List<string>
            {
                movement.Trigger,
                movement.Change.ToString(),
                movement.InventoryId.ToString(),
                 movement.DateCreated.ToString("yyyy-MM-dd HH:mm:ss")

            };
            dbManager.CreateEntry("InventoryMovement", attributes.ToArray(), values.ToArray());
        }


        // Get entry in the InventoryMovement table by ID
        public InventoryMovement GetInventoryMovementById(int movementId)
        {
            string query = $"SELECT * FROM `InventoryMovement` WHERE `Id` = {movementId}";
            DataTable result = dbManager.GetDataTable(query);
            if (result.Rows.Count > 0)
            {
                // Id comes from the argument, which equals the row's Id because of the filter;
                // null is returned when nothing matches.
                DataRow row = result.Rows[0];
                return new InventoryMovement
                {
                    Id = movementId,
                    Trigger = row["Trigger"].ToString(),
                    Change = Convert.ToInt32(row["Change"]),
                    InventoryId = Convert.ToInt32(row["InventoryId"]),
                        DateCreated = Convert.ToDateTime(row["DateCreated"])
                };
            }
            return null;
        }


        // Get all entries in the InventoryMovement table
        public List<InventoryMovement> GetAllInventoryMovements()
        {
            string query = $"SELECT * FROM `InventoryMovement`";
            DataTable result = dbManager.GetDataTable(query);
            List<InventoryMovement> inventoryMovementList = new List<InventoryMovement>();

            // Rows come back in whatever order the database yields, since the query has no ORDER
            // BY; an empty table gives an empty list, not null.
            foreach (DataRow row in result.Rows)
            {
                inventoryMovementList.Add(new InventoryMovement
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Trigger = row["Trigger"].ToString(),
                    Change = Convert.ToInt32(row["Change"]),
                    InventoryId = Convert.ToInt32(row["InventoryId"]),
                        DateCreated = Convert.ToDateTime(row["DateCreated"])
                });
            }

            return inventoryMovementList;
        }



    }
}
