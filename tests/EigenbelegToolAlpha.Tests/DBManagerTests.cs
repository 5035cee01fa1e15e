using System.Data;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    [Collection("Database")]
    public class DBManagerTests
    {
        [Fact]
        public void CreateReadUpdateDeleteRoundTrip()
        {
            var db = new DBManager();
            db.CreateEntry("Config", new[] { "Typ", "Nummer" }, new[] { "O'Brien", "1" });
            int id = db.GetLastInsertedId("Config");
            Assert.Equal("1", db.ExecuteQueryWithResultString("Config", "Nummer", "Typ", "O'Brien"));
            db.UpdateSpecificEntry("Config", new[] { "Nummer" }, new[] { "2" }, id);
            Assert.Equal(2, db.ExecuteQueryWithResult("Config", "Nummer", "Id", id.ToString()));
            db.deleteEntry(id, "Config");
            Assert.Equal(0, db.CountQuery($"SELECT COUNT(*) FROM Config WHERE Id = {id}"));
        }
    }
}
