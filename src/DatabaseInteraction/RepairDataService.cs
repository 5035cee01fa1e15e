/*
 * Creates and loads repairs, each spread over one Repair row and any number of RepairDefect rows,
 * through DBManager. CreateRepair writes the repair first, then asks GetLastRepairId for its new
 * Id and links each defect string to it, so the defect inserts depend on that order. GetRepairById
 * reverses this: it maps the Repair row, then fills Defects from a second query on RepairId.
 * Booleans are stored as "1" or "0", and NULL values read back as 0 or false.
 */
using EigenbelegToolAlpha.Objects;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Data access for the Repair table; the defects of a repair are rows in RepairDefect.
    /// </summary>
    public class RepairDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// Column order must match the value list in CreateRepair.
        /// </summary>
        private readonly List<string> attributes = new List<string>() { "CommentRefurbisher", "CommentArrivalOfGoods", "CommentExternal", "ExternalCosts", "State", "Type", "PreviousExternalRepair", "Waterdamage", "AllNsysTestChecked", "CustomerId" };

        public RepairDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        /// <summary>
        /// Writes the repair, then one RepairDefect row per defect under the repair's new Id.
        /// </summary>
        public void CreateRepair(Repair repair)
        {
            // Positions must match attributes. ExternalCosts uses invariant culture, so 49.9 is
            // sent as "49.9" rather than "49,9".
            List<string> values = new List<string>() {
                repair.CommentRefurbisher,
                repair.CommentArrivalOfGoods,
                repair.CommentExternal,
                repair.ExternalCosts.ToString(CultureInfo.InvariantCulture),
                repair.State,
                repair.Type,
                repair.PreviousExternalRepair ? "1" : "0",
                repair.Waterdamage ? "1" : "0",
                repair.AllNsysTestChecked ? "1" : "0",
                repair.CustomerId.ToString()
            };
            _dbManager.CreateEntrySafe("Repair", attributes.ToArray(), values.ToArray());

            // This must run after the Repair insert, because the defect rows need the Id of the
            // row just created.
            int repairId = GetLastRepairId();
            // Null Defects count as an empty list, so a repair without defects gets no
            // RepairDefect rows.
            foreach (string defect in repair.Defects ?? new List<string>())
            {
                // One insert runs per defect, so two identical strings give two rows.
                _dbManager.CreateEntrySafe("RepairDefect", new string[] { "RepairId", "Defect" }, new string[] { repairId.ToString(), defect });
            }
        }

        public int GetLastRepairId()
        {
            return _dbManager.GetLastInsertedId("Repair");
        }

        public Repair GetRepairById(int repairId)
        {
            DataTable data = _dbManager.GetDataTable("SELECT * FROM `Repair` WHERE `Id` = @id", new MySqlParameter("@id", repairId));
            if (data.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = data.Rows[0];
            // Id comes from the parameter, which equals the row's Id because the query filtered on
            // it.
            Repair repair = new Repair
            {
                Id = repairId,
                CommentRefurbisher = row["CommentRefurbisher"].ToString(),
                CommentArrivalOfGoods = row["CommentArrivalOfGoods"].ToString(),
                CommentExternal = row["CommentExternal"].ToString(),
                ExternalCosts = row["ExternalCosts"] != DBNull.Value ? Convert.ToDouble(row["ExternalCosts"]) : 0,
                State = row["State"].ToString(),
                Type = row["Type"].ToString(),
                PreviousExternalRepair = row["PreviousExternalRepair"] != DBNull.Value && Convert.ToBoolean(row["PreviousExternalRepair"]),
                Waterdamage = row["Waterdamage"] != DBNull.Value && Convert.ToBoolean(row["Waterdamage"]),
                AllNsysTestChecked = row["AllNsysTestChecked"] != DBNull.Value && Convert.ToBoolean(row["AllNsysTestChecked"]),
                CustomerId = row["CustomerId"] != DBNull.Value ? Convert.ToInt32(row["CustomerId"]) : 0,
                Defects = new List<string>()
            };
            // Defects start as an empty list, so a repair with no RepairDefect rows returns an
            // empty list, never null. Entries follow the query's row order.
            foreach (DataRow defectRow in _dbManager.GetDataTable("SELECT * FROM `RepairDefect` WHERE `RepairId` = @repairId", new MySqlParameter("@repairId", repairId)).Rows)
            {
                repair.Defects.Add(defectRow["Defect"].ToString());
            }
            return repair;
        }
    }
}
