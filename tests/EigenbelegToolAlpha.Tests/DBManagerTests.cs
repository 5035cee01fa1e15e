/*
 * Tests DBManager's helpers against the database: quoting of values and reserved column names
 * through create, read, update and delete; zero or empty results where a query finds nothing; and
 * FillTableWithDataTable replacing a table's contents.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    [Collection("Database")]
    public class DBManagerTests
    {
        private readonly DBManager _db = new DBManager();

        [Fact]
        public void EntryWithQuoteAndReservedColumnRoundTrips()
        {
            // The name holds a single quote, the text holds a backslash and a quote, and "Case"
            // and "Action" are reserved words in MySQL. All of them must survive the round trip
            // unchanged.
            _db.CreateEntry("CustomerSupportTemplate", new[] { "Name", "Text", "Case", "Action", "SalesChannel" },
                new[] { "O'Brien", "Text mit \\ und '", "Rückgabe", "Antwort", "backmarket" });
            // The id of the row just created is read back to address it in the later steps.
            int id = _db.GetLastInsertedId("CustomerSupportTemplate");

            DataTable row = _db.GetDataTableOneFilter("CustomerSupportTemplate", "Id", id.ToString());
            Assert.Equal("O'Brien", row.Rows[0]["Name"]);
            Assert.Equal("Text mit \\ und '", row.Rows[0]["Text"]);
            Assert.Equal("Rückgabe", _db.ExecuteQueryWithResultString("CustomerSupportTemplate", "Case", "Id", id.ToString()));

            // Only the Case column of the row with this id is changed.
            _db.UpdateSpecificEntrySafe("CustomerSupportTemplate", new[] { "Case" }, new[] { "Erstattung" }, id);
            Assert.Equal("Erstattung", _db.ExecuteQueryWithResultString("CustomerSupportTemplate", "Case", "Id", id.ToString()));

            _db.deleteEntry(id, "CustomerSupportTemplate");
            // A count of 0 shows the row is really gone after the delete.
            Assert.Equal(0, _db.CountQuery("SELECT COUNT(*) FROM CustomerSupportTemplate WHERE Id = @id", new MySqlParameter("@id", id)));
        }

        [Fact]
        public void EmptyResultsGiveZero()
        {
            // SUM over no rows gives NULL in SQL, and SelectSum must turn it into 0.
            Assert.Equal(0, _db.SelectSum("SELECT SUM(Price) FROM PurchaseOrder WHERE Id = -1"));
            Assert.Equal(0, _db.GetLastInsertedId("EbaySingleListing"));
            // A query on a table that does not exist must return an empty table rather than throw.
            Assert.Equal(0, _db.GetDataTable("SELECT * FROM NoSuchTable").Rows.Count);
        }

        [Fact]
        public void FillTableWithDataTableReplacesTheTable()
        {
            var data = new DataTable();
            data.Columns.Add("Tag", typeof(DateTime));
            data.Columns.Add("Zeit pro Annahme", typeof(decimal));
            data.Rows.Add(new DateTime(2026, 3, 1), 12.5m);

            _db.FillTableWithDataTable("TimeTracking_AnalysisPerDay", data);
            // The table is filled twice. A single stored row then shows that each call replaces
            // the contents instead of appending.
            _db.FillTableWithDataTable("TimeTracking_AnalysisPerDay", data);

            DataTable stored = _db.GetDataTable("SELECT * FROM TimeTracking_AnalysisPerDay");
            Assert.Single(stored.Rows);
            Assert.Equal(12.5m, stored.Rows[0]["Zeit pro Annahme"]);
        }
    }
}
