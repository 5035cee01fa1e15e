/*
 * Writes and reads rows of the Address table through DBManager. CreateAddress inserts the address
 * fields in the column order held by the attributes field. GetLastAddressId gives the highest Id,
 * and GetAddressById turns one row back into an Address, or returns null.
 */
using EigenbelegToolAlpha.Objects;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Data access for the Address table.
    /// </summary>
    public class AddressDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// Column order must match the value list in CreateAddress.
        /// </summary>
        private readonly List<string> attributes = new List<string>() { "FirstName", "LastName", "CompanyName", "Street", "HouseNumber", "AdditionalInfo", "ZipCode", "City", "Country" };

        public AddressDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateAddress(Address address)
        {
            List<string> values = new List<string>() {
                address.FirstName,
                address.LastName,
                address.CompanyName,
                address.Street,
                address.HouseNumber.ToString(),
                address.AdditionalInfo,
                address.ZipCode,
                address.City,
                address.Country
            };
            // The Safe variant stores null text fields as SQL NULL rather than as empty strings.
            _dbManager.CreateEntrySafe("Address", attributes.ToArray(), values.ToArray());
        }

        public int GetLastAddressId()
        {
            return _dbManager.GetLastInsertedId("Address");
        }

        public Address GetAddressById(int id)
        {
            // The Id is bound as a parameter; a failed query gives an empty table and so leads to
            // null.
            DataTable data = _dbManager.GetDataTable("SELECT * FROM `Address` WHERE `Id` = @id", new MySqlParameter("@id", id));
            if (data.Rows.Count > 0)
            {
                DataRow row = data.Rows[0];
                // Text columns that are NULL become empty strings through ToString, and a NULL
                // HouseNumber becomes 0.
                return new Address
                {
                    Id = Convert.ToInt32(row["Id"]),
                    FirstName = row["FirstName"].ToString(),
                    LastName = row["LastName"].ToString(),
                    CompanyName = row["CompanyName"].ToString(),
                    Street = row["Street"].ToString(),
                    HouseNumber = row["HouseNumber"] != DBNull.Value ? Convert.ToInt32(row["HouseNumber"]) : 0,
                    AdditionalInfo = row["AdditionalInfo"].ToString(),
                    ZipCode = row["ZipCode"].ToString(),
                    City = row["City"].ToString(),
                    Country = row["Country"].ToString()
                };
            }
            return null;
        }
    }
}
