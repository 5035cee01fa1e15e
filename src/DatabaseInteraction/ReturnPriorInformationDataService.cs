/*
 * Maps rows of the ReturnPriorInformation table to ReturnPriorInformation objects and back, with
 * lookups keyed by OrderId rather than by the numeric Id. Writes pass the attributes list and a
 * values list in the same order to DBManager. Reads build SQL text, fetch a DataTable and copy
 * each column into a new object.
 */
using EigenbelegToolAlpha.Objects;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class ReturnPriorInformationDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// Column names for inserts and updates. Id is absent because UpdateSpecificEntry receives
        /// the row Id as a separate argument. The values lists below must keep this order, OrderId
        /// first and Comment second.
        /// </summary>
        private readonly List<string> attributes = new List<string>() { "OrderId", "Comment" };

        public ReturnPriorInformationDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateReturnPriorInformation(ReturnPriorInformation returnPriorInformation)
        {
            List<string> values = new List<string>() {
                returnPriorInformation.OrderId,
                returnPriorInformation.Comment
            };
            _dbManager.CreateEntry("ReturnPriorInformation", attributes.ToArray(), values.ToArray());
        }

        public void UpdateReturnPriorInformation(ReturnPriorInformation returnPriorInformation)
        {
            List<string> values = new List<string>() {
                returnPriorInformation.OrderId,
                returnPriorInformation.Comment
            };
            // The Id picks the row to change, and OrderId and Comment are both rewritten.
            _dbManager.UpdateSpecificEntry("ReturnPriorInformation", attributes.ToArray(), values.ToArray(), returnPriorInformation.Id);
        }

        public void DeleteReturnPriorInformation(int id)
        {
            _dbManager.deleteEntry(id, "ReturnPriorInformation");
        }

        public List<ReturnPriorInformation> GetAllReturnPriorInformation()
        {
            string query = "SELECT * FROM `ReturnPriorInformation`";
            DataTable data = _dbManager.GetDataTable(query);
            List<ReturnPriorInformation> returnPriorInformations = new List<ReturnPriorInformation>();
            // An empty table yields an empty list, not null. A NULL Comment comes back as an empty
            // string, since DBNull.ToString() returns one.
            foreach (DataRow row in data.Rows)
            {
                returnPriorInformations.Add(new ReturnPriorInformation
                {
                    Id = Convert.ToInt32(row["Id"]),
                    OrderId = row["OrderId"].ToString(),
                    Comment = row["Comment"].ToString()
                });
            }
            return returnPriorInformations;
        }

        /// <summary>
        /// The argument is matched against the OrderId column, not Id. If several rows share an
        /// OrderId, only the first returned row is used.
        /// </summary>
        public ReturnPriorInformation GetReturnPriorInformationById(string orderId)
        {
            // A null orderId is treated as an empty string instead of throwing. EscapeString
            // backslash-escapes quotes, so a value such as ab'c stays inside the quoted literal of
            // the query.
            string safeOrderId = MySqlHelper.EscapeString(orderId ?? string.Empty);
            string query = $"SELECT * FROM `ReturnPriorInformation` WHERE `OrderId` = '{safeOrderId}'";
            DataTable data = _dbManager.GetDataTable(query);
            if (data.Rows.Count > 0)
            {
                DataRow row = data.Rows[0];
                return new ReturnPriorInformation
                {
                    Id = Convert.ToInt32(row["Id"].ToString()),
                    OrderId = row["OrderId"].ToString(),
                    Comment = row["Comment"].ToString()
                };
            }
            // Null means that no row has this OrderId, so callers must check for it.
            return null;
        }
    }
}
