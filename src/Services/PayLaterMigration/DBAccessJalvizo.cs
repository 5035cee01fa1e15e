/*
 * Builds SQL text by string concatenation and runs it against one MySQL database, returning
 * DataTables, scalars or nothing. Every call opens its own connection from the static connection
 * string, either in a using block or through the shared conn field that is reassigned and closed
 * in finally. String values are escaped and quoted, and one method rebuilds a whole table from a
 * DataTable. Database errors are mostly caught and shown in a message box, after which the method
 * returns an empty table, 0 or an empty string.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using System.Windows.Forms;
using System.Linq;
using System.Globalization;

namespace EigenbelegToolAlpha.Services.PayLaterMigration
{
    public class DBAccessJalvizo
    {
        /// <summary>
        /// Shared by the methods that build a connection without a using block; each reassigns it,
        /// opens it and closes it in finally, so it only ever refers to the connection of the most
        /// recent such call.
        /// </summary>
        MySqlConnection conn;
        /// <summary>
        /// Read once when the type is first used: the JalvizoDb entry from the application
        /// configuration if present, otherwise a built-in fallback string. Being public and static,
        /// every instance and any outside code share it.
        /// </summary>
        public static string connString = System.Configuration.ConfigurationManager.ConnectionStrings["JalvizoDb"]?.ConnectionString ?? "SERVER=203.0.113.10;PORT=3306;Initial Catalog='app_database';username=app_user;password=<DB_PASSWORD>;Pooling=True;";

        public DBAccessJalvizo()
        {

        }

        /// <summary>
        /// Maps null to an empty string before escaping, so a null value ends up as the empty
        /// literal '' rather than SQL NULL.
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            return MySqlHelper.EscapeString(value ?? "");
        }

        /// <summary>
        /// Returns every OrderFinished row from the given table whose Time text starts with
        /// currentDate, for all users; the trailing % makes it a prefix match. On any error the
        /// message is shown and the empty or partly filled table is returned.
        /// </summary>
        public DataTable GetLastRepairsForAllUsers(string currentDate, string table)
        {

            DataTable dt = new DataTable();
            string queryString = "SELECT * FROM `" + table + "` WHERE `Event` = 'OrderFinished' " +
                "AND `Time` LIKE '" + EscapeSqlString(currentDate) +
                "%' ";



            try
            {
                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(queryString, conn))
                    {
                        using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                        {
                            da.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception exc)
            {

                MessageBox.Show(exc.Message);
            }
            return dt;
        }

        /// <summary>
        /// Fetches the RepairStarted events of one repair from RepairOrderHistory as a row array;
        /// dt.Select() with no filter yields all rows, so an empty array means no match or a failed
        /// query.
        /// </summary>
        public DataRow[] GetRepairStartedEntries(int repairNumber)
        {
            DataTable dt = new DataTable();

            string queryString = "SELECT * FROM RepairOrderHistory " +
                $"WHERE `RepairNumber` = {repairNumber} " +
                $"AND `Event` = 'RepairStarted'";



            try
            {
                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(queryString, conn))
                    {
                        using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                        {
                            da.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception exc)
            {

                MessageBox.Show(exc.Message);
            }
            return dt.Select();
        }


        /// <summary>
        /// Replaces the structure and contents of a table with the given DataTable: a staging table
        /// named table + "_new" is built from the columns, filled row by row, then swapped in.
        /// Errors inside the try are rolled back, logged and shown but not rethrown; a failure to
        /// open the connection lies outside the try and reaches the caller.
        /// </summary>
        public void FillTableWithDataTable(string table, DataTable data)
        {
            using (MySqlConnection conn = new MySqlConnection(connString))
            {
                conn.Open();
                using (MySqlTransaction transaction = conn.BeginTransaction())
                {
                    try
                    {
                        // The rows go into a new table first and the existing table is replaced only
                        // after all of them are in, because DROP and CREATE end the transaction.
                        string newTable = table + "_new";
                        // A leftover staging table from an earlier run would otherwise make the
                        // CREATE TABLE IF NOT EXISTS below a no-op that keeps the old layout.
                        string dropTableQuery = $"DROP TABLE IF EXISTS `{newTable}`";
                        new MySqlCommand(dropTableQuery, conn, transaction).ExecuteNonQuery();

                        // Create a new table with the same structure as the DataTable
                        string createTableQuery = $"CREATE TABLE IF NOT EXISTS `{newTable}` (";
                        foreach (DataColumn column in data.Columns)
                        {
                            // Each DataColumn becomes one column definition, e.g. Id of type int
                            // gives "`Id` INT, "; the trailing separator is stripped after the
                            // loop.
                            createTableQuery += $"`{column.ColumnName}` {GetMySqlDataType(column.DataType)}, ";
                        }
                        // TrimEnd removes the final ", " so the list closes cleanly; with no
                        // columns nothing is trimmed and the statement ends in "()", which the
                        // server refuses, sending control to the catch.
                        createTableQuery = createTableQuery.TrimEnd(',', ' ') + ")";

                        Console.WriteLine("CREATE TABLE Query: " + createTableQuery);

                        using (MySqlCommand createCommand = new MySqlCommand(createTableQuery, conn, transaction))
                        {
                            createCommand.ExecuteNonQuery();
                        }

                        // Insert new data into the new table
                        foreach (DataRow row in data.Rows)
                        {
                            string columns = string.Join(", ", data.Columns.Cast<DataColumn>().Select(c => $"`{c.ColumnName}`"));
                            // Every non-null value is quoted, numbers included, and passes through
                            // EscapeValue, while DBNull becomes an unquoted NULL. For a row with
                            // Id 5, Name O'Neil and Active true this gives '5', the name with its
                            // quote escaped, and '1'.
                            string values = string.Join(", ", data.Columns.Cast<DataColumn>().Select(c => row[c] == DBNull.Value ? "NULL" : $"'{EscapeValue(row[c])}'"));
                            string query = $"INSERT INTO `{newTable}` ({columns}) VALUES ({values})";



                            Console.WriteLine("INSERT Query: " + query);
                            new MySqlCommand(query, conn, transaction).ExecuteNonQuery();

                        }

                        new MySqlCommand($"DROP TABLE IF EXISTS `{table}`", conn, transaction).ExecuteNonQuery();
                        new MySqlCommand($"RENAME TABLE `{newTable}` TO `{table}`", conn, transaction).ExecuteNonQuery();
                        transaction.Commit();


                    }
                    catch (Exception ex)
                    {
                        // Rollback covers whatever the transaction still holds; the error is then
                        // only reported, so the caller returns normally and cannot tell that the
                        // replacement did not happen.
                        transaction.Rollback();
                        Console.WriteLine("Error: " + ex.Message);
                        MessageBox.Show("Error: " + ex.Message);
                    }
                }
            }

        }

        /// <summary>
        /// Turns a cell value into the text placed between quotes in an INSERT: strings are
        /// escaped, DateTime uses the layout DATETIME columns accept, bool becomes 1 or 0 for
        /// TINYINT(1), and the rest goes through the invariant culture, so 3.5 stays "3.5" even
        /// under a culture such as de-DE that writes "3,5".
        /// </summary>
        private string EscapeValue(object value)
        {
            if (value == DBNull.Value)
            {
                return "NULL";
            }
            else if (value is string)
            {
                return MySqlHelper.EscapeString(value.ToString());
            }
            else if (value is DateTime)
            {
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            }
            else if (value is bool)
            {
                return (bool)value ? "1" : "0";
            }
            else
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Maps a .NET column type to the MySQL type of the staging table; any unlisted type, such
        /// as double or float, falls through to VARCHAR(255), so such a column is stored as text
        /// like "3.5".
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
            else if (type == typeof(string))
            {
                return "VARCHAR(255)";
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
                // Values with more than two decimals are held to two places by the column type, so
                // 1.239 is stored as 1.24.
                return "DECIMAL(10,2)";
            }
            else
            {
                return "VARCHAR(255)";
            }
        }

        /// <summary>
        /// Like GetLastRepairsForAllUsers but limited to rows whose MadeByUser equals currentUser,
        /// newest Time first and at most 10 rows.
        /// </summary>
        public DataTable GetLastRepairs(string currentUser, string currentDate, string table)
        {
            DataTable dt = new DataTable();


            string queryString = "SELECT * FROM `" + table + "`" +
                " WHERE `Event` = 'OrderFinished' " +
                "AND `MadeByUser` = '" + EscapeSqlString(currentUser) +
                "' AND `Time` LIKE '" + EscapeSqlString(currentDate) +
                "%' ORDER BY `Time` DESC LIMIT 10";



            try
            {
                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(queryString, conn))
                    {
                        using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                        {
                            da.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception exc)
            {

                MessageBox.Show(exc.Message);
            }
            return dt;
        }

        /// <summary>
        /// Counts rows whose searchingColumn equals searchingValue among the rows where condition1
        /// equals value1 and condition2 matches value2 as a LIKE pattern; no % is added, so the
        /// caller supplies any wildcards, e.g. value2 "A%" matches texts starting with A. The CASE
        /// yields 1 or 0 per row and SUM adds them.
        /// </summary>
        public int SelectSumLikeCoolShit(string table, string searchingColumn, string searchingValue, string condition1, string value1, string condition2, string value2)
        {
            string query = "SELECT SUM(CASE WHEN " + searchingColumn + " = '" + EscapeSqlString(searchingValue) + "' THEN 1 ELSE 0 END) AS total_sum " +
                                "FROM `" + table + "` " +
                                "WHERE `" + condition1 + "` = '" + EscapeSqlString(value1) + "' AND `" + condition2 + "` LIKE '" + EscapeSqlString(value2) + "'";



            conn = new MySqlConnection();
            conn.ConnectionString = connString;
            try
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(query, conn);
                // With no row matching the WHERE, SUM returns NULL; DBNull's ToString is empty, so
                // the check below turns that case into 0.
                object result = cmd.ExecuteScalar();

                // Check for null or empty result
                if (!String.IsNullOrEmpty(result.ToString()))
                {
                    return Convert.ToInt32(result);
                }
                else
                {
                    return 0;
                }

            }
            catch (MySqlException exc)
            {
                MessageBox.Show(exc.Message);
                return 0;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Runs a complete caller-written query and reads the first column of the first row as a
        /// double; a NULL result, as from SUM over no rows, comes back as 0, and a database error
        /// is shown and also returns 0.
        /// </summary>
        public double SelectSum(string query)
        {
            conn = new MySqlConnection();
            conn.ConnectionString = connString;
            try
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(query, conn);
                object result = cmd.ExecuteScalar();

                // Check for null or empty result
                if (!String.IsNullOrEmpty(result.ToString()))
                {
                    return Convert.ToDouble(result);
                }
                else
                {
                    return 0;
                }

            }
            catch (MySqlException exc)
            {
                MessageBox.Show(exc.Message);
                return 0;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// General-purpose reader for caller-built SELECT statements; an error is shown and an
        /// empty table returned, so for callers a failed query looks the same as one with no rows.
        /// </summary>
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
                MessageBox.Show(exc.Message);
            }

            return dataTable;
        }

        /// <summary>
        /// Selects every row whose conditionColumn equals conditionValue, compared as a quoted
        /// string.
        /// </summary>
        public DataTable GetDataTableOneFilter(string table, string conditionColumn, string conditionValue)
        {
            DataTable dataTable = new DataTable();

            try
            {
                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM `" + table + "` WHERE `" + conditionColumn + "` = '" + EscapeSqlString(conditionValue) + "'", conn))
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
                MessageBox.Show(exc.Message);
            }

            return dataTable;
        }

        /// <summary>
        /// Loads rows by Id: {3, 7} becomes WHERE Id IN (3,7), and duplicate ids return each row
        /// once. An empty array gives IN (), which the server rejects, so the error is shown and an
        /// empty table returned.
        /// </summary>
        public DataTable GetDataFromDatabaseByIds(int[] dataIds, string table)
        {
            DataTable dataTable = new DataTable();
            try
            {
                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(@"SELECT * FROM " + table + " WHERE Id IN (" + string.Join(",", dataIds) + ")", conn))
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
                MessageBox.Show(exc.Message);
            }
            return dataTable;
        }

        /// <summary>
        /// Runs a caller-written scalar query and returns it as an int; no row or a NULL value
        /// leaves count at 0, and any exception is shown and also yields 0.
        /// </summary>
        public int CountQuery(string query)
        {
            int count = 0;

            try
            {

                using (MySqlConnection connection = new MySqlConnection(connString))
                {
                    connection.Open();

                    using (MySqlCommand command = new MySqlCommand(query, connection))
                    {
                        object result = command.ExecuteScalar();
                        if (result != null && result != DBNull.Value)
                        {
                            count = Convert.ToInt32(result);
                        }
                    }
                }
            }
            catch (MySqlException exc)
            {
                MessageBox.Show(exc.Message);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }

            return count;


        }

        /// <summary>
        /// COUNT(*) always yields a number, so the scalar is converted without a null check; a
        /// rejected query is shown and counted as 0.
        /// </summary>
        public int CountRows1Condition(string table, string conditionColumn, string conditionValue)
        {
            string query = "SELECT COUNT(*) AS row_count FROM `" + table + "` WHERE `" + conditionColumn + "`= '" + EscapeSqlString(conditionValue) + "'";

            conn = new MySqlConnection();
            conn.ConnectionString = connString;
            try
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(query, conn);
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (MySqlException exc)
            {
                MessageBox.Show(exc.Message);
                return 0;
            }
            finally
            {
                conn.Close();
            }
        }

        public int CountRows2Conditions(string table, string conditionColumn, string conditionValue, string conditionColumn2, string conditionValue2)
        {
            string query = "SELECT COUNT(*) AS row_count FROM `" + table + "` WHERE `" + conditionColumn + "`= '" + EscapeSqlString(conditionValue) + "'" + "AND `" + conditionColumn2 + "`= '" + EscapeSqlString(conditionValue2) + "'";

            conn = new MySqlConnection();
            conn.ConnectionString = connString;
            try
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(query, conn);
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (MySqlException exc)
            {
                MessageBox.Show(exc.Message);
                return 0;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Updates the row identified by two key columns, comparing both keys as quoted strings;
        /// the SET list comes from BuildStringUpdate, and any database error is shown by
        /// ExecuteQuery, not thrown.
        /// </summary>
        public void UpdateSpecificEntryTwoPrimary(string table, string[] attributes, string[] values, string primaryKey1, string primaryKey2, string primaryKey1ColumnName, string primaryKey2ColumnName)
        {
            string query2 = BuildStringUpdate(attributes, values);

            string queryString = "UPDATE `" + table + "` " + "SET " + query2 +
                        " WHERE `" + primaryKey1ColumnName + "` = '" + EscapeSqlString(primaryKey1) + "'" +
                        " AND `" + primaryKey2ColumnName + "` = '" + EscapeSqlString(primaryKey2) + "'";
            ExecuteQuery(queryString);
        }

        public void UpdateSpecificEntry(string table, string[] attributes, string[] values, int id)
        {
            string query2 = BuildStringUpdate(attributes, values);

            // The id is written as a quoted literal, e.g. `Id` = '42', which MySQL compares
            // numerically against an integer Id column.
            string queryString = "UPDATE `" + table + "` " + "SET " + query2 + " WHERE `Id` = '" + id.ToString() + "'";
            ExecuteQuery(queryString);
        }

        /// <summary>
        /// attributes and values pair up by position, so both arrays need the same length and
        /// order; values are always inserted as quoted strings, null as ''.
        /// </summary>
        public void CreateEntry(string table, string[] attributes, string[] values)
        {
            string query2 = BuildStringAttributesCreate(attributes);
            string query3 = BuildStringValuesCreate(values);

            string queryString = "INSERT INTO `" + table + "`" + " (" + query2 + ") VALUES (" + query3 + ")";
            ExecuteQuery(queryString);
        }

        /// <summary>
        /// Joins escaped values as quoted literals separated by commas: {"a", null} gives 'a',''.
        /// The counter i detects the last element so no trailing comma is written.
        /// </summary>
        public string BuildStringValuesCreate(string[] input)
        {
            string query = "";

            int i = 0;

            foreach (string text in input)
            {
                i += 1;
                if (i == input.Length)
                {
                    query += $"'{EscapeSqlString(text)}'";
                }
                else
                {
                    query += $"'{EscapeSqlString(text)}',";
                }
            }
            return query;
        }

        /// <summary>
        /// Wraps each column name in backticks and joins them with ", ": {"Name", "Age"} gives
        /// `Name`, `Age`.
        /// </summary>
        public string BuildStringAttributesCreate(string[] input)
        {
            string query = "";
            int i = 0;

            foreach (string text in input)
            {
                i += 1;
                if (i == input.Length)
                {
                    query += "`" + text + "`";
                }
                else
                {
                    query += "`" + text + "`" + ", ";
                }
            }
            return query;
        }

        /// <summary>
        /// Builds the SET list by pairing attributes[i] with values[i]: {"State", "Type"} and
        /// {"Done", "X"} give `State` = 'Done', `Type` = 'X'. values must hold at least as many
        /// entries as attributes, otherwise indexing throws; extra values are ignored.
        /// </summary>
        public string BuildStringUpdate(string[] attributes, string[] values)
        {
            string query = "";
            int i = 0;
            foreach (string text in attributes)
            {
                if (i + 1 == attributes.Length)
                {
                    query += "`" + text + "` = '" + EscapeSqlString(values[i]) + "'";
                }
                else
                {
                    query += "`" + text + "` = '" + EscapeSqlString(values[i]) + "', ";
                }
                i += 1;
            }
            return query;
        }

        /// <summary>
        /// Returns searchingColumn of the first matching row as an int. ExecuteScalar gives null
        /// when no row matches, which Convert.ToInt32 turns into 0, and a NULL cell is mapped to 0
        /// explicitly; non-numeric text makes Convert throw past the MySqlException handler.
        /// </summary>
        public int ExecuteQueryWithResult(string table, string searchingColumn, string getValueOfWhere, string equalValue)
        {

            string query = "SELECT `" + searchingColumn + "` FROM `" + table + "` WHERE `" + getValueOfWhere + "` = '" + EscapeSqlString(equalValue) + "'";

            conn = new MySqlConnection();
            conn.ConnectionString = connString;
            try
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(query, conn);
                object result = cmd.ExecuteScalar();
                return result == DBNull.Value ? 0 : Convert.ToInt32(result);
            }
            catch (MySqlException exc)
            {
                MessageBox.Show(exc.Message);
                return 0;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Converts the first cell of a caller-written query to int; no row gives null and
        /// therefore 0.
        /// </summary>
        public int ExecuteQueryWithResultCustomQuery(string query)
        {
            conn = new MySqlConnection();
            conn.ConnectionString = connString;
            try
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(query, conn);
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (MySqlException exc)
            {
                MessageBox.Show(exc.Message);
                return 0;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the first matching cell as text under three equality conditions. The results
        /// differ by case: no row gives "0", a NULL cell gives "" through DBNull's ToString, and a
        /// database error also gives "".
        /// </summary>
        public string ExecuteQueryWithResultThreeConditionsString(string table, string searchingColumn, string condition1, string condition1EqualValue, string condition2, string condition2EqualValue, string condition3, string condition3EqualValue)
        {

            string query = "SELECT `" + searchingColumn + "` FROM `" + table + "` WHERE `" + condition1 + "` = '" + EscapeSqlString(condition1EqualValue) + "' AND `" + condition2 + "` = '" + EscapeSqlString(condition2EqualValue) + "' AND `" + condition3 + "` = '" + EscapeSqlString(condition3EqualValue) + "'";

            conn = new MySqlConnection();
            conn.ConnectionString = connString;

            try
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(query, conn);
                object result = cmd.ExecuteScalar();
                return result == null ? "0" : result.ToString();
            }
            catch (MySqlException exc)
            {
                MessageBox.Show(exc.Message);
                return "";
            }
            finally
            {
                conn.Close();
            }
        }


        /// <summary>
        /// Reads MAX(Id) rather than the id generated on this connection, so it reports the highest
        /// Id in the table, including rows inserted by other clients; an empty table gives NULL and
        /// thus 0.
        /// </summary>
        public int GetLastInsertedId(string tableName)
        {
            int lastInsertedId = 0;
            conn = new MySqlConnection();
            conn.ConnectionString = connString;

            try
            {
                conn.Open();
                string query = "SELECT MAX(Id) FROM `" + tableName + "`";
                MySqlCommand cmd = new MySqlCommand(query, conn);
                object result = cmd.ExecuteScalar();

                if (result != null && result != DBNull.Value)
                {
                    lastInsertedId = Convert.ToInt32(result);
                }
            }
            catch (MySqlException exc)
            {
                MessageBox.Show(exc.Message);
            }
            finally
            {
                conn.Close();
            }

            return lastInsertedId;
        }

        /// <summary>
        /// Single-condition version of ExecuteQueryWithResultThreeConditionsString with the same
        /// "0" and "" results.
        /// </summary>
        public string ExecuteQueryWithResultString(string table, string searchingColumn, string getValueOfWhere, string equalValue)
        {

            string query = "SELECT `" + searchingColumn + "` FROM `" + table + "` WHERE `" + getValueOfWhere + "` = '" + EscapeSqlString(equalValue) + "'";

            conn = new MySqlConnection();
            conn.ConnectionString = connString;

            try
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(query, conn);
                object result = cmd.ExecuteScalar();
                return result == null ? "0" : result.ToString();
            }
            catch (MySqlException exc)
            {
                MessageBox.Show(exc.Message);
                return "";
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Both condition columns come before both values in the parameter list.
        /// </summary>
        public string ExecuteQueryWithResultStringTwoConditions(string table, string searchingColumn, string condition1Column, string condition2Column, string condition1EqualValue, string condition2EqualValue)
        {
            string query = "SELECT `" + searchingColumn + "` FROM `" + table + "` WHERE `" + condition1Column + "` = '" + EscapeSqlString(condition1EqualValue) + "' AND `" + condition2Column + "` = '" + EscapeSqlString(condition2EqualValue) + "'";

            conn = new MySqlConnection();
            conn.ConnectionString = connString;
            try
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(query, conn);
                object result = cmd.ExecuteScalar();
                return result == null ? "0" : result.ToString();
            }
            catch (MySqlException exc)
            {
                MessageBox.Show(exc.Message);
                return "";
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Shared executor for the UPDATE, INSERT and DELETE builders above; a MySqlException is
        /// shown and swallowed, so none of those callers learn that a statement failed, while other
        /// exceptions still propagate.
        /// </summary>
        public void ExecuteQuery(string query)
        {
            conn = new MySqlConnection();
            conn.ConnectionString = connString;
            try
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(query, conn);
                cmd.ExecuteNonQuery();

                return;
            }
            catch (MySqlException exc)
            {
                MessageBox.Show(exc.Message);
                return;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// An id of 0 means nothing is selected: the user is asked to pick an entry first and no
        /// statement is sent. Otherwise the row with that Id is deleted through ExecuteQuery.
        /// </summary>
        public void deleteEntry(int lastSelectedEntry, string table)
        {
            if (lastSelectedEntry == 0)
            {
                MessageBox.Show("Bitte wähle zuerst einen Eintrag aus");

                return;
            }

            string query = string.Format($"DELETE FROM `" + table + "` WHERE `Id` = {lastSelectedEntry} ;");
            ExecuteQuery(query);
        }

    }
}
