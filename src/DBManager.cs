using System;
using System.Configuration;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;

namespace EigenbelegToolAlpha
{
    public class DBManager
    {
        public static string connString = ConfigurationManager.ConnectionStrings["EigenbelegDb"]?.ConnectionString;
        public static string _connString = connString;

        public DBManager()
        {

        }

        private static string EscapeSqlString(string value)
        {
            return MySqlHelper.EscapeString(value ?? "");
        }

        private static void LogError(Exception exc)
        {
            Console.Error.WriteLine("DBManager: " + exc.Message);
        }

        public DataTable GetDataTable(string query)
        {
            DataTable dataTable = new DataTable();

            try
            {
                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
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

        public DataTable GetDataTableOneFilter(string table, string conditionColumn, string conditionValue)
        {
            return GetDataTable("SELECT * FROM `" + table + "` WHERE `" + conditionColumn + "` = '" + EscapeSqlString(conditionValue) + "'");
        }

        private object ExecuteScalar(string query)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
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

        public int ExecuteQueryWithResult(string table, string searchingColumn, string getValueOfWhere, string equalValue)
        {
            object result = ExecuteScalar("SELECT `" + searchingColumn + "` FROM `" + table + "` WHERE `" + getValueOfWhere + "` = '" + EscapeSqlString(equalValue) + "'");
            return result == null ? 0 : Convert.ToInt32(result);
        }

        public string ExecuteQueryWithResultString(string table, string searchingColumn, string getValueOfWhere, string equalValue)
        {
            object result = ExecuteScalar("SELECT `" + searchingColumn + "` FROM `" + table + "` WHERE `" + getValueOfWhere + "` = '" + EscapeSqlString(equalValue) + "'");
            return result == null ? "0" : result.ToString();
        }

        public int CountQuery(string query)
        {
            object result = ExecuteScalar(query);
            return result == null ? 0 : Convert.ToInt32(result);
        }

        public double SelectSum(string query)
        {
            object result = ExecuteScalar(query);
            return result == null ? 0 : Convert.ToDouble(result);
        }

        public int SelectSumLikeCoolShit(string table, string searchingColumn, string searchingValue, string condition1, string value1, string condition2, string value2)
        {
            string query = "SELECT SUM(CASE WHEN `" + searchingColumn + "` = '" + EscapeSqlString(searchingValue) + "' THEN 1 ELSE 0 END) AS total_sum " +
                                "FROM `" + table + "` " +
                                "WHERE `" + condition1 + "` = '" + EscapeSqlString(value1) + "' AND `" + condition2 + "` LIKE '" + EscapeSqlString(value2) + "'";
            object result = ExecuteScalar(query);
            return result == null ? 0 : Convert.ToInt32(result);
        }

        public void CreateEntry(string table, string[] attributes, string[] values)
        {
            string columns = string.Join(", ", attributes.Select(a => "`" + a + "`"));
            string valueList = string.Join(",", values.Select(v => "'" + EscapeSqlString(v) + "'"));

            ExecuteQuery("INSERT INTO `" + table + "` (" + columns + ") VALUES (" + valueList + ")");
        }

        public void CreateEntrySafe(string table, string[] attributes, string[] values)
        {
            string columns = string.Join(", ", attributes.Select(a => "`" + a + "`"));
            string parameters = string.Join(", ", values.Select((v, i) => "@p" + i));

            ExecuteQuery("INSERT INTO `" + table + "` (" + columns + ") VALUES (" + parameters + ")", values);
        }

        public void UpdateSpecificEntry(string table, string[] attributes, string[] values, int id)
        {
            string assignments = string.Join(", ", attributes.Select((a, i) => "`" + a + "` = '" + EscapeSqlString(values[i]) + "'"));

            ExecuteQuery("UPDATE `" + table + "` SET " + assignments + " WHERE `Id` = " + id);
        }

        public void UpdateSpecificEntrySafe(string table, string[] attributes, string[] values, int id)
        {
            string assignments = string.Join(", ", attributes.Select((a, i) => "`" + a + "` = @p" + i));

            ExecuteQuery("UPDATE `" + table + "` SET " + assignments + " WHERE `Id` = " + id, values);
        }

        public void deleteEntry(int lastSelectedEntry, string table)
        {
            if (lastSelectedEntry == 0)
            {
                Console.Error.WriteLine("Bitte wähle zuerst einen Eintrag aus");
                return;
            }

            ExecuteQuery("DELETE FROM `" + table + "` WHERE `Id` = " + lastSelectedEntry);
        }

        public int GetLastInsertedId(string tableName)
        {
            object result = ExecuteScalar("SELECT MAX(Id) FROM `" + tableName + "`");
            return result == null ? 0 : Convert.ToInt32(result);
        }

        public void ExecuteQuery(string query)
        {
            ExecuteQuery(query, new string[0]);
        }

        private void ExecuteQuery(string query, string[] parameterValues)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        for (int i = 0; i < parameterValues.Length; i++)
                        {
                            cmd.Parameters.AddWithValue("@p" + i, (object)parameterValues[i] ?? DBNull.Value);
                        }
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                LogError(exc);
            }
        }

        public void FillTableWithDataTable(string table, DataTable data)
        {
            ExecuteQuery($"DROP TABLE IF EXISTS `{table}`");

            string createTableQuery = $"CREATE TABLE `{table}` (" +
                string.Join(", ", data.Columns.Cast<DataColumn>().Select(c => $"`{c.ColumnName}` {GetMySqlDataType(c.DataType)}")) + ")";
            ExecuteQuery(createTableQuery);

            string columns = string.Join(", ", data.Columns.Cast<DataColumn>().Select(c => $"`{c.ColumnName}`"));
            foreach (DataRow row in data.Rows)
            {
                string values = string.Join(", ", data.Columns.Cast<DataColumn>().Select(c => EscapeValue(row[c])));
                ExecuteQuery($"INSERT INTO `{table}` ({columns}) VALUES ({values})");
            }
        }

        private string EscapeValue(object value)
        {
            if (value == DBNull.Value || value == null)
            {
                return "NULL";
            }
            else if (value is DateTime)
            {
                return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") + "'";
            }
            else if (value is IFormattable)
            {
                return "'" + ((IFormattable)value).ToString(null, System.Globalization.CultureInfo.InvariantCulture) + "'";
            }
            else if (value is bool)
            {
                return (bool)value ? "1" : "0";
            }
            else
            {
                return "'" + EscapeSqlString(value.ToString()) + "'";
            }
        }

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
