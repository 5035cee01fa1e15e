/*
 * MySQL access helper used by the data services. Each method opens its own connection from the
 * EigenbelegDb connection string, runs one command and closes it again. Values are bound as
 * parameters, while table and column names are put into the SQL between backticks. Errors are
 * written to stderr and swallowed: readers return an empty table, 0, "0" or null, and writers
 * return without any sign of failure. The Create/Update helpers bind the i-th value to "@pi", so
 * the attribute and value arrays must have the same order and length.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;

namespace EigenbelegToolAlpha
{
    public class DBManager
    {
        /// <summary>
        /// Read once from the app configuration when the class is first used; null when the
        /// EigenbelegDb entry is missing.
        /// </summary>
        public static string connString = ConfigurationManager.ConnectionStrings["EigenbelegDb"]?.ConnectionString;
        public static string _connString = connString;

        public DBManager()
        {

        }

        private static void LogError(Exception exc)
        {
            Console.Error.WriteLine("DBManager: " + exc.Message);
        }

        /// <summary>
        /// On any error the table comes back empty rather than null, so callers see no rows instead
        /// of an exception.
        /// </summary>
        public DataTable GetDataTable(string query, params MySqlParameter[] parameters)
        {
            DataTable dataTable = new DataTable();

            try
            {
                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddRange(parameters);
                        using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                        {
                            da.Fill(dataTable);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LogError(exc);
            }

            return dataTable;
        }

        /// <summary>
        /// A null condition value is compared as an empty string.
        /// </summary>
        public DataTable GetDataTableOneFilter(string table, string conditionColumn, string conditionValue)
        {
            return GetDataTable("SELECT * FROM `" + table + "` WHERE `" + conditionColumn + "` = @value", new MySqlParameter("@value", conditionValue ?? ""));
        }

        /// <summary>
        /// A database NULL and a failed query both come back as null, and the typed wrappers below
        /// turn that into 0 or "0".
        /// </summary>
        private object ExecuteScalar(string query, params MySqlParameter[] parameters)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddRange(parameters);
                        object result = cmd.ExecuteScalar();
                        return result == DBNull.Value ? null : result;
                    }
                }
            }
            catch (Exception exc)
            {
                LogError(exc);
                return null;
            }
        }

        /// <summary>
        /// Returns 0 when no row matches, the value is NULL or the query fails; a text value that
        /// can't be turned into an int throws.
        /// </summary>
        public int ExecuteQueryWithResult(string table, string searchingColumn, string getValueOfWhere, string equalValue)
        {
            object result = ExecuteScalar("SELECT `" + searchingColumn + "` FROM `" + table + "` WHERE `" + getValueOfWhere + "` = @value", new MySqlParameter("@value", equalValue ?? ""));
            return result == null ? 0 : Convert.ToInt32(result);
        }

        public string ExecuteQueryWithResultString(string table, string searchingColumn, string getValueOfWhere, string equalValue)
        {
            object result = ExecuteScalar("SELECT `" + searchingColumn + "` FROM `" + table + "` WHERE `" + getValueOfWhere + "` = @value", new MySqlParameter("@value", equalValue ?? ""));
            // Note the text "0", not an empty string, when nothing is found.
            return result == null ? "0" : result.ToString();
        }

        public int CountQuery(string query, params MySqlParameter[] parameters)
        {
            object result = ExecuteScalar(query, parameters);
            return result == null ? 0 : Convert.ToInt32(result);
        }

        public double SelectSum(string query, params MySqlParameter[] parameters)
        {
            object result = ExecuteScalar(query, parameters);
            return result == null ? 0 : Convert.ToDouble(result);
        }

        /// <summary>
        /// Counts the rows whose searchingColumn equals searchingValue, among the rows where
        /// condition1 equals value1 and condition2 matches value2 as a LIKE pattern, e.g. "abc%".
        /// With no rows, SUM is NULL and the result is 0.
        /// </summary>
        public int SelectSumLikeCoolShit(string table, string searchingColumn, string searchingValue, string condition1, string value1, string condition2, string value2)
        {
            string query = "SELECT SUM(CASE WHEN `" + searchingColumn + "` = @searchingValue THEN 1 ELSE 0 END) AS total_sum " +
                                "FROM `" + table + "` " +
                                "WHERE `" + condition1 + "` = @value1 AND `" + condition2 + "` LIKE @value2";
            object result = ExecuteScalar(query, new MySqlParameter("@searchingValue", searchingValue ?? ""), new MySqlParameter("@value1", value1 ?? ""), new MySqlParameter("@value2", value2 ?? ""));
            return result == null ? 0 : Convert.ToInt32(result);
        }

        /// <summary>
        /// Null values become empty strings before the insert.
        /// </summary>
        public void CreateEntry(string table, string[] attributes, string[] values)
        {
            CreateEntrySafe(table, attributes, values.Select(v => v ?? "").ToArray());
        }

        public void CreateEntrySafe(string table, string[] attributes, string[] values)
        {
            string columns = string.Join(", ", attributes.Select(a => "`" + a + "`"));
            string parameters = string.Join(", ", values.Select((v, i) => "@p" + i));

            ExecuteQuery("INSERT INTO `" + table + "` (" + columns + ") VALUES (" + parameters + ")", ToParameters(values));
        }

        /// <summary>
        /// Null values become empty strings before the update.
        /// </summary>
        public void UpdateSpecificEntry(string table, string[] attributes, string[] values, int id)
        {
            UpdateSpecificEntrySafe(table, attributes, values.Select(v => v ?? "").ToArray(), id);
        }

        public void UpdateSpecificEntrySafe(string table, string[] attributes, string[] values, int id)
        {
            string assignments = string.Join(", ", attributes.Select((a, i) => "`" + a + "` = @p" + i));

            ExecuteQuery("UPDATE `" + table + "` SET " + assignments + " WHERE `Id` = @id", ToParameters(values).Append(new MySqlParameter("@id", id)).ToArray());
        }

        public void deleteEntry(int lastSelectedEntry, string table)
        {
            // An id of 0 means nothing is selected; the method prints a message and deletes
            // nothing.
            if (lastSelectedEntry == 0)
            {
                Console.Error.WriteLine("Bitte wähle zuerst einen Eintrag aus");
                return;
            }

            ExecuteQuery("DELETE FROM `" + table + "` WHERE `Id` = @id", new MySqlParameter("@id", lastSelectedEntry));
        }

        /// <summary>
        /// Returns the highest Id in the table, or 0 for an empty table, because MAX gives NULL.
        /// </summary>
        public int GetLastInsertedId(string tableName)
        {
            object result = ExecuteScalar("SELECT MAX(Id) FROM `" + tableName + "`");
            return result == null ? 0 : Convert.ToInt32(result);
        }

        private static MySqlParameter[] ToParameters(string[] values)
        {
            // Names follow array position, @p0, @p1 and so on, matching the placeholders built by
            // the insert and update helpers.
            return values.Select((v, i) => new MySqlParameter("@p" + i, (object)v ?? DBNull.Value)).ToArray();
        }

        public void ExecuteQuery(string query, params MySqlParameter[] parameters)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddRange(parameters);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
        }

        /// <summary>
        /// Replaces the table completely: drop, create with column types from the DataTable, then
        /// one INSERT per row. Each row uses its own connection, and a row that fails is only
        /// logged.
        /// </summary>
        public void FillTableWithDataTable(string table, DataTable data)
        {
            ExecuteQuery($"DROP TABLE IF EXISTS `{table}`");

            string createTableQuery = $"CREATE TABLE `{table}` (" +
                string.Join(", ", data.Columns.Cast<DataColumn>().Select(c => $"`{c.ColumnName}` {GetMySqlDataType(c.DataType)}")) + ")";
            ExecuteQuery(createTableQuery);

            string columns = string.Join(", ", data.Columns.Cast<DataColumn>().Select(c => $"`{c.ColumnName}`"));
            // Placeholders use each column's ordinal, so "@p2" always carries the value of the
            // third column.
            string values = string.Join(", ", data.Columns.Cast<DataColumn>().Select(c => "@p" + c.Ordinal));
            foreach (DataRow row in data.Rows)
            {
                ExecuteQuery($"INSERT INTO `{table}` ({columns}) VALUES ({values})", data.Columns.Cast<DataColumn>().Select(c => new MySqlParameter("@p" + c.Ordinal, row[c])).ToArray());
            }
        }

        /// <summary>
        /// Maps a .NET column type to a MySQL type; for example, int gives INT and string, like any
        /// type not listed, gives VARCHAR(255).
        /// </summary>
        private string GetMySqlDataType(Type type)
        {
            if (type == typeof(int))
            {
                return "INT";
            }
            else if (type == typeof(long))
            {
                return "BIGINT";
            }
            else if (type == typeof(DateTime))
            {
                return "DATETIME";
            }
            else if (type == typeof(bool))
            {
                return "TINYINT(1)";
            }
            else if (type == typeof(decimal))
            {
                return "DECIMAL(10,2)";
            }
            else if (type == typeof(double))
            {
                return "DOUBLE";
            }
            else
            {
                return "VARCHAR(255)";
            }
        }
    }
}
