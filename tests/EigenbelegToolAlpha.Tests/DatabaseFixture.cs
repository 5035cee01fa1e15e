using System.Configuration;
using System.IO;
using System.Reflection;
using MySql.Data.MySqlClient;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    /// <summary>Builds the test databases from db/schema.sql once, before the first test of the collection.</summary>
    public class DatabaseFixture
    {
        public DatabaseFixture()
        {
            // Under Mono, System.Web replaces the configuration system of the test domain at its first use
            // (RestSharp's query encoding), after which the appSettings read empty: let that happen now and undo it.
            FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            object before = ConfigurationManager.AppSettings != null ? configSystem?.GetValue(null) : null;
            System.Web.HttpUtility.UrlEncode("/");
            configSystem?.SetValue(null, before);

            foreach (string name in new[] { "EigenbelegDb", "JalvizoDb" })
            {
                var builder = new MySqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings[name].ConnectionString);
                string database = builder.Database;
                builder.Database = "";
                builder.AllowUserVariables = true;
                using (var conn = new MySqlConnection(builder.ConnectionString))
                {
                    conn.Open();
                    new MySqlCommand($"DROP DATABASE IF EXISTS `{database}`; CREATE DATABASE `{database}` CHARACTER SET utf8mb4; USE `{database}`;", conn).ExecuteNonQuery();
                    new MySqlScript(conn, File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "schema.sql"))).Execute();
                }
            }
            DBManager.connString = ConfigurationManager.ConnectionStrings["EigenbelegDb"].ConnectionString;
            DBManager._connString = DBManager.connString;
            Services.PdfFiles.PdfFontResolver.Register();
        }
    }

    /// <summary>Every test of the database or of the stand-ins runs in this one collection, one at a time.</summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>, ICollectionFixture<StandInFixture>
    {
    }
}
