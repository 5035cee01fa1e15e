/*
 * Maintains company master data rows in the MasterData table, using the DBManager given to the
 * constructor for every call. Create and update flatten the record into six strings in the order
 * of attributes, and AddressId is written as its decimal text so it can be parsed back with
 * Convert.ToInt32. The address is held only as that Id, and nothing here loads the address itself.
 * Reads copy each DataRow into a MasterData, either for the whole table or for a single Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class MasterDataDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// AddressId sits fourth, so the value lists must put data.AddressId.ToString() in the
        /// fourth slot. Any shift would write each value into the neighbouring column.
        /// </summary>
        private List<string> attributes = new List<string>() { "CompanyName", "CompanyNameOfficial", "VatId", "AddressId", "Phone", "Email" };

        public MasterDataDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateMasterData(MasterData data)
        {
            // An AddressId of 42 is sent as "42". The other five properties are sent as they are.
            List<string> values = new List<string>
            {
                data.CompanyName,
                data.CompanyNameOfficial,
                data.VatId,
                data.AddressId.ToString(),
                data.Phone,
                data.Email
            };
            dbManager.CreateEntrySafe("MasterData", attributes.ToArray(), values.ToArray());
        }

        public void UpdateMasterData(MasterData data)
        {
            List<string> values = new List<string>
            {
                data.CompanyName,
                data.CompanyNameOfficial,
                data.VatId,
                data.AddressId.ToString(),
                data.Phone,
                data.Email
            };
            // The row is chosen by data.Id, which is not among the written columns.
            dbManager.UpdateSpecificEntrySafe("MasterData", attributes.ToArray(), values.ToArray(), data.Id);
        }

        public void DeleteMasterData(int id)
        {
            dbManager.deleteEntry(id, "MasterData");
        }

        public DataTable GetAllMasterData()
        {
            string query = "SELECT * FROM `MasterData`";
            return dbManager.GetDataTable(query);
        }

        public List<MasterData> GetAllMasterDataAsList()
        {
            DataTable dt = GetAllMasterData();
            List<MasterData> masterDataList = new List<MasterData>();

            // A NULL AddressId or Id makes Convert.ToInt32 throw, while NULL text columns come
            // back as empty strings.
            foreach (DataRow row in dt.Rows)
            {
                MasterData masterData = new MasterData
                {
                    Id = Convert.ToInt32(row["Id"]),
                    CompanyName = row["CompanyName"].ToString(),
                    CompanyNameOfficial = row["CompanyNameOfficial"].ToString(),
                    VatId = row["VatId"].ToString(),
                    AddressId = Convert.ToInt32(row["AddressId"]),
                    Phone = row["Phone"].ToString(),
                    Email = row["Email"].ToString()
                };
                masterDataList.Add(masterData);
            }
            return masterDataList;
        }

        public MasterData GetMasterDataById(int id)
        {
            string query = $"SELECT * FROM `MasterData` WHERE `Id` = {id}";
            DataTable dt = dbManager.GetDataTable(query);
            // Returns null when no row matches.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                return new MasterData
                {
                    Id = id,
                    CompanyName = row["CompanyName"].ToString(),
                    CompanyNameOfficial = row["CompanyNameOfficial"].ToString(),
                    VatId = row["VatId"].ToString(),
                    AddressId = Convert.ToInt32(row["AddressId"]),
                    Phone = row["Phone"].ToString(),
                    Email = row["Email"].ToString()
                };
            }
            return null;
        }

        public int GetLastMasterDataId()
        {
            return dbManager.GetLastInsertedId("MasterData");
        }
    }
}
