/*
 * Creates, updates, deletes and reads rows of the RepairServiceDetails table through DBManager.
 * Both writes share GetValues, which turns an object into strings in the order of attributes. Both
 * reads pass the DataTable from GetDataTable through Map, which builds one RepairServiceDetails
 * per row.
 */
using EigenbelegToolAlpha.Objects;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Data access for the RepairServiceDetails table, the price list of repair services.
    /// </summary>
    public class RepairServiceDetailsDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// Id is not among these columns; UpdateRepairServiceDetails passes it separately to pick
        /// the row.
        /// </summary>
        private readonly List<string> attributes = new List<string>() { "Model", "Name", "Quality", "Details", "Price", "SpecialInformation" };

        public RepairServiceDetailsDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateRepairServiceDetails(RepairServiceDetails details)
        {
            _dbManager.CreateEntrySafe("RepairServiceDetails", attributes.ToArray(), GetValues(details));
        }

        public void UpdateRepairServiceDetails(RepairServiceDetails details)
        {
            _dbManager.UpdateSpecificEntrySafe("RepairServiceDetails", attributes.ToArray(), GetValues(details), details.Id);
        }

        public void DeleteRepairServiceDetails(int id)
        {
            _dbManager.deleteEntry(id, "RepairServiceDetails");
        }

        public RepairServiceDetails GetRepairServiceDetailsById(int id)
        {
            // Returns null when no row has this Id, because FirstOrDefault on the empty list gives
            // null.
            return Map(_dbManager.GetDataTable("SELECT * FROM `RepairServiceDetails` WHERE `Id` = @id", new MySqlParameter("@id", id))).FirstOrDefault();
        }

        public List<RepairServiceDetails> GetAllRepairServiceDetails()
        {
            return Map(_dbManager.GetDataTable("SELECT * FROM `RepairServiceDetails`"));
        }

        private string[] GetValues(RepairServiceDetails details)
        {
            // Price uses the invariant culture, so a price of 129.9 is written with a point and
            // never as 129,9 under a German culture. Null text fields go into the array as null.
            return new[]
            {
                details.Model, details.Name, details.Quality, details.Details,
                details.Price.ToString(CultureInfo.InvariantCulture), details.SpecialInformation
            };
        }

        private List<RepairServiceDetails> Map(DataTable table)
        {
            // Id and Price are converted directly, so neither column may be NULL, because Convert
            // does not accept DBNull. NULL text columns become empty strings through
            // DBNull.ToString.
            return table.Rows.Cast<DataRow>().Select(row => new RepairServiceDetails
            {
                Id = Convert.ToInt32(row["Id"]),
                Model = row["Model"].ToString(),
                Name = row["Name"].ToString(),
                Quality = row["Quality"].ToString(),
                Details = row["Details"].ToString(),
                Price = Convert.ToDecimal(row["Price"]),
                SpecialInformation = row["SpecialInformation"].ToString()
            }).ToList();
        }
    }
}
