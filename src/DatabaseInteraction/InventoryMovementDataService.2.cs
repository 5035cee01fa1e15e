/*
 * Stores and reads inventory movement records, each tying a signed change amount and a trigger
 * text to an inventory Id and a creation time. All work goes through a DBManager passed in at
 * construction. Create sends four columns as parallel string arrays. Reads turn DataTable rows
 * back into InventoryMovement objects, returning null for an unknown Id. No update or delete is
 * offered here.
 */
using EigenbelegToolAlpha.Objects;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class InventoryMovementDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// Positions must match the values list in CreateInventoryMovement, which is built in the
        /// same four-column order.
        /// </summary>
        private List<string> attributes = new List<string>
        {
            "Trigger",
            "Change",
            "InventoryId",
            "DateCreated"
        };

        public InventoryMovementDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateInventoryMovement(InventoryMovement movement)
        {
            // DateCreated is written as year-first, 24-hour text with whole seconds and no time
            // zone, so fractions of a second are dropped. Change keeps its sign, for example -3 is
            // sent as "-3".
            List<string> values = new List<string>
            {
                movement.Trigger,
                movement.Change.ToString(),
                movement.InventoryId.ToString(),
                movement.DateCreated.ToString("yyyy-MM-dd HH:mm:ss")
            };
            dbManager.CreateEntry("InventoryMovement", attributes.ToArray(), values.ToArray());
        }

        public InventoryMovement GetInventoryMovementById(int movementId)
        {
            string query = $"SELECT * FROM `InventoryMovement` WHERE `Id` = {movementId}";
            DataTable result = dbManager.GetDataTable(query);

            if (result.Rows.Count > 0)
            {
                DataRow row = result.Rows[0];
                // Id comes from the argument. Convert.ToDateTime parses DateCreated, and a DBNull
                // in any converted column throws.
                InventoryMovement movement = new InventoryMovement
                {
                    Id = movementId,
                    Trigger = row["Trigger"].ToString(),
                    Change = Convert.ToInt32(row["Change"]),
                    InventoryId = Convert.ToInt32(row["InventoryId"]),
                    DateCreated = Convert.ToDateTime(row["DateCreated"]),
                };
                return movement;
            }

            return null;
        }

        public List<InventoryMovement> GetAllInventoryMovements()
        {
            string query = "SELECT * FROM `InventoryMovement`";
            DataTable result = dbManager.GetDataTable(query);
            List<InventoryMovement> movements = new List<InventoryMovement>();

            foreach (DataRow row in result.Rows)
            {
                // Unlike the single lookup, Id is read from each row. Any DBNull in a converted
                // column throws and stops the whole list.
                InventoryMovement movement = new InventoryMovement
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Trigger = row["Trigger"].ToString(),
                    Change = Convert.ToInt32(row["Change"]),
                    InventoryId = Convert.ToInt32(row["InventoryId"]),
                    DateCreated = Convert.ToDateTime(row["DateCreated"]),
                };
                movements.Add(movement);
            }

            return movements;
        }
    }
}
