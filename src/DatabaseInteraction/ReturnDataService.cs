/*
 * Reads returns from the `Return` table, optionally narrowed by State and MainReturnReason, and
 * maps each row into a Return object. The query text grows by one parameterised AND clause per
 * filter given, and NULL columns fall back to defaults.
 */
using EigenbelegToolAlpha.Objects;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Read access to the `Return` table; the property DateCreatead is read from the column DateCreated.
    /// </summary>
    public class ReturnDataService
    {
        private readonly DBManager _dbManager;

        public ReturnDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        /// <summary>
        /// All returns with the given State and MainReturnReason; an empty value does not filter.
        /// </summary>
        public List<Return> GetAllReturnsAsList(string state, string mainReturnReason)
        {
            // The table name is in backticks because RETURN is a reserved word in MySQL. WHERE 1 =
            // 1 lets each filter be appended with AND whether or not another filter came before
            // it.
            string query = "SELECT * FROM `Return` WHERE 1 = 1";
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            if (!string.IsNullOrEmpty(state))
            {
                query += " AND `State` = @state";
                parameters.Add(new MySqlParameter("@state", state));
            }
            if (!string.IsNullOrEmpty(mainReturnReason))
            {
                query += " AND `MainReturnReason` = @mainReturnReason";
                parameters.Add(new MySqlParameter("@mainReturnReason", mainReturnReason));
            }

            List<Return> returns = new List<Return>();
            // With only state set, the query ends in WHERE 1 = 1 AND `State` = @state and carries
            // one parameter. With neither filter set, every row is read.
            foreach (DataRow row in _dbManager.GetDataTable(query, parameters.ToArray()).Rows)
            {
                // A NULL OrderId, DeviceId or ExternalCosts reads as 0 and a NULL DateCreated as
                // DateTime.MinValue, so callers cannot tell NULL from a stored 0.
                returns.Add(new Return
                {
                    Id = Convert.ToInt32(row["Id"]),
                    OrderId = row["OrderId"] != DBNull.Value ? Convert.ToInt32(row["OrderId"]) : 0,
                    DeviceId = row["DeviceId"] != DBNull.Value ? Convert.ToInt32(row["DeviceId"]) : 0,
                    DateCreatead = row["DateCreated"] != DBNull.Value ? Convert.ToDateTime(row["DateCreated"]) : DateTime.MinValue,
                    ExternalCosts = row["ExternalCosts"] != DBNull.Value ? Convert.ToDouble(row["ExternalCosts"]) : 0,
                    IsFMIOn = row["IsFMIOn"] != DBNull.Value && Convert.ToBoolean(row["IsFMIOn"])
                });
            }
            return returns;
        }
    }
}
