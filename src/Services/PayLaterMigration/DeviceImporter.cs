/*
 * Reads migration records through DBAccessJalvizo.GetDataTable and turns the first returned row
 * into a Transaction, Device, BuyBackOrderOwnSystem or Repair object, with a repair's defects
 * fetched in a second query. Every lookup returns null when no row comes back, and because
 * GetDataTable shows errors and returns an empty table, a failed query also ends in null. Each
 * query opens its own connection, so the methods can be called in any order.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;
using Transaction = EigenbelegToolAlpha.Objects.Transaction;

namespace EigenbelegToolAlpha.Services.PayLaterMigration
{
    // Funktion: Laden des Geräts

    public class DeviceImporter
    {
        /// <summary>
        /// All reads go through this instance, which connects with DBAccessJalvizo's static
        /// connection string.
        /// </summary>
        DBAccessJalvizo _dbManager;
        /// <summary>
        /// Each importer creates its own DBAccessJalvizo; no connection stays open between calls.
        /// </summary>
        public DeviceImporter()
        {
            _dbManager = new DBAccessJalvizo();
        }

        /// <summary>
        /// Maps the first row with the given Id; the numeric and date columns are converted without
        /// DBNull checks and so must be filled, while NULL text columns become "" because DBNull's
        /// ToString is empty.
        /// </summary>
        public Transaction GetTransactionById(int transactionId)
        {
            // SQL query to retrieve a transaction by its ID
            string query = string.Format("SELECT * FROM `Transaction` WHERE `Id` = {0}", transactionId);

            // Use the _dbManager.GetDataTable method to execute the query
            DataTable resultTable = _dbManager.GetDataTable(query);

            // Check if a transaction with the specified ID was found
            if (resultTable.Rows.Count > 0)
            {
                // Create a Transaction object and populate its properties with the data from the result
                DataRow row = resultTable.Rows[0];

                // Return the Transaction object
                return new Transaction
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Date = Convert.ToDateTime(row["Date"]),
                    Reference = row["Reference"].ToString(),
                    TransactionText = row["TransactionText"].ToString(),
                    Amount = Convert.ToDouble(row["Amount"]),
                    Type = row["Type"].ToString(),
                    Taxation = row["Taxation"].ToString(),
                    SourcingChannel = row["SourcingChannel"].ToString(),
                    CustomerId = Convert.ToInt32(row["CustomerId"])
                };
            }
            else
            {
                // Return null if no transaction was found with the specified ID
                return null;
            }
        }

        /// <summary>
        /// Looks up the device by RepairId, not by its own Id, and uses only the first row if
        /// several devices share that repair. Every column except Id falls back to 0 or "" when
        /// NULL, and the OpticalCondition column fills the Condition property.
        /// </summary>
        public Device GetDeviceByRepairId(int id)
        {
            // Construct the SQL query to retrieve the device by RepairId
            string query = string.Format("SELECT * FROM `Device` WHERE `RepairId` = {0}", id);

            // Use the _dbManager.GetDataTable method to execute the query
            DataTable resultTable = _dbManager.GetDataTable(query);

            // Check if a device with the specified RepairId was found
            if (resultTable.Rows.Count > 0)
            {
                // Create a Device object and populate its properties with the data from the result
                DataRow row = resultTable.Rows[0];

                // Return the Device object

                return new Device
                {
                    Id = Convert.ToInt32(row["Id"]),
                    RepairId = row["RepairId"] != DBNull.Value ? Convert.ToInt32(row["RepairId"]) : 0,
                    IMEI = row["IMEI"] != DBNull.Value ? row["IMEI"].ToString() : "",
                    Model = row["Model"] != DBNull.Value ? row["Model"].ToString() : "",
                    Brand = row["Brand"] != DBNull.Value ? row["Brand"].ToString() : "",
                    Color = row["Color"] != DBNull.Value ? row["Color"].ToString() : "",
                    Storage = row["Storage"] != DBNull.Value ? Convert.ToInt32(row["Storage"]) : 0,
                    Condition = row["OpticalCondition"] != DBNull.Value ? row["OpticalCondition"].ToString() : "",
                    BatteryCapacity = row["BatteryCapacity"] != DBNull.Value ? Convert.ToInt32(row["BatteryCapacity"]) : 0,
                    ChargingCycles = row["ChargingCycles"] != DBNull.Value ? Convert.ToInt32(row["ChargingCycles"]) : 0,
                    TransactionId = row["TransactionId"] != DBNull.Value ? Convert.ToInt32(row["TransactionId"]) : 0,
                    FirstOrderLineId = row["FirstOrderLineId"] != DBNull.Value ? row["FirstOrderLineId"].ToString() : "",
                    Taxation = row["Taxation"] != DBNull.Value ? row["Taxation"].ToString() : ""
                };
            }
            else
            {
                // Return null if no device was found with the specified RepairId
                return null;
            }
        }

        /// <summary>
        /// The order id is escaped and quoted, null becoming ''. BuyBackGrade is parsed with
        /// Enum.Parse, which accepts a member name or its numeric value and throws
        /// ArgumentException for text matching neither.
        /// </summary>
        public BuyBackOrderOwnSystem GetBuyBackOrderByOrderId(string orderId)
        {
            // Construct the SQL query to retrieve the order by OrderId
            string query = "SELECT * FROM `BuyBackOrderOwnSystem` WHERE `OrderId` = '" + MySqlHelper.EscapeString(orderId ?? "") + "'";

            // Use the _dbManager.GetDataTable method to execute the query
            DataTable resultTable = _dbManager.GetDataTable(query);

            // Check if an order with the specified OrderId was found
            if (resultTable.Rows.Count > 0)
            {
                // Create a BuyBackOrderOwnSystem object and populate its properties with the data from the result
                DataRow row = resultTable.Rows[0];

                // Return the BuyBackOrderOwnSystem object
                return new BuyBackOrderOwnSystem
                {
                    Id = Convert.ToInt32(row["Id"].ToString()),
                    TransactionId = Convert.ToInt32(row["TransactionId"]),
                    BuyBackGrade = (BuyBackGradeDefinition.Grade)Enum.Parse(typeof(BuyBackGradeDefinition.Grade), row["BuyBackGrade"].ToString()),
                    OriginalPrice = Convert.ToDouble(row["OriginalPrice"]),
                    CounterOfferPrice = Convert.ToDouble(row["CounterOfferPrice"]),
                    OrderId = row["OrderId"].ToString(),
                    CounterOfferReasons = row["CounterOfferReasons"].ToString()
                };
            }
            else
            {
                // Return null if no order was found with the specified OrderId
                return null;
            }
        }

        /// <summary>
        /// Builds a Repair from its row plus its defect list; Id is taken from the parameter, which
        /// equals the row's Id because the query filters on it.
        /// </summary>
        public Repair GetRepairById(int repairId)
        {
            string query = string.Format("SELECT * FROM Repair WHERE Id = {0}", repairId);
            DataTable resultTable = _dbManager.GetDataTable(query);


            // Rows.Count of 0 covers both a missing repair and a query error that GetDataTable
            // already reported.
            if (resultTable.Rows.Count > 0)
            {
                DataRow row = resultTable.Rows[0];

                Repair repair = new Repair
                {
                    Id = repairId,
                };

                repair.CommentRefurbisher = row["CommentRefurbisher"] != DBNull.Value ? row["CommentRefurbisher"].ToString() : "";
                repair.CommentArrivalOfGoods = row["CommentArrivalOfGoods"] != DBNull.Value ? row["CommentArrivalOfGoods"].ToString() : "";
                repair.CommentExternal = row["CommentExternal"] != DBNull.Value ? row["CommentExternal"].ToString() : "";
                // A NULL ExternalCosts reads as 0, the same value as a repair with no external
                // costs.
                repair.ExternalCosts = row["ExternalCosts"] != DBNull.Value ? Convert.ToDouble(row["ExternalCosts"]) : 0;
                repair.State = row["State"] != DBNull.Value ? row["State"].ToString() : "";
                repair.Type = row["Type"] != DBNull.Value ? row["Type"].ToString() : "";

                // Convert.ToBoolean maps a numeric flag such as TINYINT(1) to true for any nonzero
                // value, and NULL is treated as false.
                repair.PreviousExternalRepair = row["PreviousExternalRepair"] != DBNull.Value ? Convert.ToBoolean(row["PreviousExternalRepair"]) : false;
                repair.Waterdamage = row["Waterdamage"] != DBNull.Value ? Convert.ToBoolean(row["Waterdamage"]) : false;
                repair.AllNsysTestChecked = row["AllNsysTestChecked"] != DBNull.Value ? Convert.ToBoolean(row["AllNsysTestChecked"]) : false;
                repair.CustomerId = row["CustomerId"] != DBNull.Value ? Convert.ToInt32(row["CustomerId"]) : 0;

                // The second query, on RepairDefect, runs only after the repair row was found, so
                // a missing repair never triggers it.
                List<string> defectsForRepair = LoadDefectsForRepair(repairId);
                repair.Defects = defectsForRepair;

                return repair;
            }
            else
            {
                // No repair with the specified RepairId was found
                return null;
            }
        }

        /// <summary>
        /// Collects the Defect text of every RepairDefect row for the repair, in the order the
        /// server returns them since there is no ORDER BY; no rows or a failed query give an empty
        /// list, and a NULL defect is added as "".
        /// </summary>
        private List<string> LoadDefectsForRepair(int repairId)
        {
            List<string> loadedDefects = new List<string>();

            // The repair id is an int, so it is formatted straight into the query text.
            string query = string.Format("SELECT * FROM RepairDefect WHERE RepairId = {0}", repairId);
            DataTable resultTable = _dbManager.GetDataTable(query);

            foreach (DataRow row in resultTable.Rows)
            {
                string defect = row["Defect"].ToString();

                loadedDefects.Add(defect);
            }

            return loadedDefects;
        }
    }
}
