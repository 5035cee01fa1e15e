/*
 * Stores and loads Device rows and reads the SparePart rows linked to a device through DBManager.
 * CreateDevice writes every field as a string in attributes order, with booleans as "1" or "0" and
 * Condition going to the OpticalCondition column. The three lookup methods differ only in the
 * filter column and share GetFirstDevice. GetFirstDevice maps the first matching row, turning NULL
 * numbers into 0 and NULL flags into false. Spare parts come either as the raw DataTable or as
 * SparePart objects built from that same table.
 */
using EigenbelegToolAlpha.Objects;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Data access for the Device table and the spare parts built into a device (table SparePart).
    /// Condition is stored in the column OpticalCondition.
    /// </summary>
    public class DeviceDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// Column order must match the value list in CreateDevice.
        /// </summary>
        private readonly List<string> attributes = new List<string>() { "RepairId", "IMEI", "Model", "Brand", "Color", "Storage", "OpticalCondition", "BatteryCapacity", "ChargingCycles", "TransactionId", "FirstOrderLineId", "Taxation", "IsCellular", "IsResellable" };

        public DeviceDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateDevice(Device device)
        {
            // Values must stay in the same positions as attributes. Adding a column to one list
            // but not the other would shift every later value into the wrong column.
            List<string> values = new List<string>() {
                device.RepairId.ToString(),
                device.IMEI,
                device.Model,
                device.Brand,
                device.Color,
                device.Storage.ToString(),
                device.Condition,
                device.BatteryCapacity.ToString(),
                device.ChargingCycles.ToString(),
                device.TransactionId.ToString(),
                device.FirstOrderLineId,
                device.Taxation,
                device.IsCellular ? "1" : "0",
                device.IsResellable ? "1" : "0"
            };
            _dbManager.CreateEntrySafe("Device", attributes.ToArray(), values.ToArray());
        }

        public Device GetDeviceById(int id)
        {
            return GetFirstDevice("SELECT * FROM `Device` WHERE `Id` = @id", new MySqlParameter("@id", id));
        }

        public Device GetDeviceByRepairId(int repairId)
        {
            return GetFirstDevice("SELECT * FROM `Device` WHERE `RepairId` = @repairId", new MySqlParameter("@repairId", repairId));
        }

        public Device GetDeviceByTransactionId(int transactionId)
        {
            return GetFirstDevice("SELECT * FROM `Device` WHERE `TransactionId` = @transactionId", new MySqlParameter("@transactionId", transactionId));
        }

        /// <summary>
        /// Columns Type, Brand and Quality of the spare parts built into the device.
        /// </summary>
        public DataTable GetSparePartsForDevice(int deviceId)
        {
            return _dbManager.GetDataTable("SELECT * FROM `SparePart` WHERE `DeviceId` = @deviceId", new MySqlParameter("@deviceId", deviceId));
        }

        public List<SparePart> GetSparePartsForDeviceAsList(int deviceId)
        {
            List<SparePart> spareParts = new List<SparePart>();
            // Builds on GetSparePartsForDevice, so both methods run the same query. An unknown
            // device id gives an empty list, not null.
            foreach (DataRow row in GetSparePartsForDevice(deviceId).Rows)
            {
                // Only Id, Type, Brand and Quality are copied; the row's DeviceId is not carried
                // over.
                spareParts.Add(new SparePart
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Type = row["Type"].ToString(),
                    Brand = row["Brand"].ToString(),
                    Quality = row["Quality"].ToString()
                });
            }
            return spareParts;
        }

        /// <summary>
        /// Null when nothing matches; with several rows the first one is taken.
        /// </summary>
        private Device GetFirstDevice(string query, MySqlParameter parameter)
        {
            DataTable data = _dbManager.GetDataTable(query, parameter);
            if (data.Rows.Count == 0)
            {
                return null;
            }
            // Several matches, such as two devices with the same RepairId, still yield one Device:
            // the row the query returns first.
            DataRow row = data.Rows[0];
            return new Device
            {
                Id = Convert.ToInt32(row["Id"]),
                RepairId = row["RepairId"] != DBNull.Value ? Convert.ToInt32(row["RepairId"]) : 0,
                IMEI = row["IMEI"].ToString(),
                Model = row["Model"].ToString(),
                Brand = row["Brand"].ToString(),
                Color = row["Color"].ToString(),
                Storage = row["Storage"] != DBNull.Value ? Convert.ToInt32(row["Storage"]) : 0,
                Condition = row["OpticalCondition"].ToString(),
                BatteryCapacity = row["BatteryCapacity"] != DBNull.Value ? Convert.ToInt32(row["BatteryCapacity"]) : 0,
                ChargingCycles = row["ChargingCycles"] != DBNull.Value ? Convert.ToInt32(row["ChargingCycles"]) : 0,
                TransactionId = row["TransactionId"] != DBNull.Value ? Convert.ToInt32(row["TransactionId"]) : 0,
                FirstOrderLineId = row["FirstOrderLineId"].ToString(),
                Taxation = row["Taxation"].ToString(),
                IsCellular = row["IsCellular"] != DBNull.Value && Convert.ToBoolean(row["IsCellular"]),
                IsResellable = row["IsResellable"] != DBNull.Value && Convert.ToBoolean(row["IsResellable"])
            };
        }
    }
}
