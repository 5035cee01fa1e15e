/*
 * Round-trip tests for the object services. Each test writes records through a service, or by raw
 * SQL where a column must be left out, then reads them back. It checks that grade enums, decimals,
 * the category default, listing lookups, time spans and delete by id survive the database. xUnit
 * creates a fresh instance per test, so the constructor switches the thread to de-DE before each
 * test body and Dispose puts the earlier culture back afterwards. The services and the raw queries
 * share the one DBManager field, whose connection string the collection fixture sets before the
 * first test runs.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.Analytics;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    /// <summary>
    /// Round trips through the data services, run under de-DE as the program is.
    /// </summary>
    [Collection("Database")]
    public class DataServiceTests : IDisposable
    {
        /// <summary>
        /// Shared by the services and the raw SQL within one test, so rows that one of them writes
        /// are visible to the other.
        /// </summary>
        private readonly DBManager _db = new DBManager();
        /// <summary>
        /// Field initialisers run before the constructor body, so this captures the culture in
        /// force before the switch to de-DE.
        /// </summary>
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;

        public DataServiceTests()
        {
            // Under de-DE, 199.99 formats as "199,99" and 12.5 as "12,5", so the decimal round
            // trips below run with a comma decimal separator on this thread.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        }

        public void Dispose()
        {
            // Restores the culture so tests that run later on this thread do not inherit de-DE.
            Thread.CurrentThread.CurrentCulture = _culture;
        }

        [Fact]
        public void PurchasePriceKeepsGradeNameAndDecimals()
        {
            var service = new BackMarketPurchasePriceFetchingService(_db);
            // The model "iPhone DS" is used only here; Single below throws if the table holds any
            // other row with that model.
            service.AddPriceEntry(new BackMarketPurchasePriceFetching { Model = "iPhone DS", Storage = 128, Grade = BuyBackGradeDefinition.Grade.B, Price = 199.99m, Market = "de-de", Date = DateTime.Now });

            var stored = service.GetAllPrices().Single(p => p.Model == "iPhone DS");

            Assert.Equal(BuyBackGradeDefinition.Grade.B, stored.Grade);
            Assert.Equal(199.99m, stored.Price);
            // The lookup by model, storage and grade must find the same row, with grade B and the
            // price unchanged.
            Assert.Equal(199.99m, service.GetPriceByModelStorageAndGrade("iPhone DS", 128, BuyBackGradeDefinition.Grade.B).Price);
        }

        [Fact]
        public void InventoryWithoutCategoryReadsAsUncategorized()
        {
            var service = new InventoryService(_db);
            service.AddInventory(new Inventory { SKU = "DS-INV-1", Quantity = 2, Category = "Recommerce", Price = 12.5m });
            // Raw insert that leaves out the Category column, so the row holds only the schema
            // default; the service must read such a row as "Uncategorized".
            _db.ExecuteQuery("INSERT INTO `Inventory` (`Quantity`, `SKU`, `Price`) VALUES (1, 'DS-INV-2', 3)");

            Inventory withCategory = service.GetInventoryBySKU("DS-INV-1");
            Assert.Equal("Recommerce", withCategory.Category);
            Assert.Equal(12.5m, withCategory.Price);
            Assert.Equal("Uncategorized", service.GetInventoryBySKU("DS-INV-2").Category);
        }

        [Fact]
        public void ListingIsFoundBySkuOfItsInventoryAndSalesChannel()
        {
            new InventoryService(_db).AddInventory(new Inventory { SKU = "DS-IX-1", Quantity = 1, Category = "Recommerce", Price = 10m });
            // The generated Id is known only after reading the entry back by its SKU.
            int inventoryId = new InventoryService(_db).GetInventoryBySKU("DS-IX-1").Id;
            var service = new IxritorListingService(_db);
            // Two listings on one inventory entry, one per channel, so the SKU lookup below has to
            // tell them apart by channel.
            service.AddIxritorListing(new IxritorListing { SalesChannel = SalesChannel.ebay, MarketplaceIdentifier = "EB-1", InventoryId = inventoryId });
            service.AddIxritorListing(new IxritorListing { SalesChannel = SalesChannel.backMarket, MarketplaceIdentifier = "BM-1", InventoryId = inventoryId });

            IxritorListing listing = service.GetIxritorListingBySKU("DS-IX-1", SalesChannel.backMarket);
            listing.MarketplaceIdentifier = "BM-2";
            service.UpdateIxritorListing(listing);

            // Re-reading by Id shows the update was stored; the count of 2 below shows it changed
            // the existing row instead of adding one.
            Assert.Equal("BM-2", service.GetIxritorListingById(listing.Id).MarketplaceIdentifier);
            Assert.Equal(2, service.GetAllIxritorListingsByInventoryId(inventoryId).Count);
            // An SKU with no inventory entry gives null rather than an exception.
            Assert.Null(service.GetIxritorListingBySKU("DS-IX-unknown", SalesChannel.backMarket));
        }

        [Fact]
        public void EmployeeOvertimeBeyondADayAndNegativeRoundTrips()
        {
            var service = new EmployeeService(_db);
            // new TimeSpan(1, 2, 5, 0) is 1 day 2 h 5 min, that is 26 h 5 min, the value asserted
            // below, so the stored balance must hold more than 24 hours.
            service.AddEmployee(new Employee { Name = "DS Mitarbeiter", Department = "Refurbishment", HasOvertimeAccount = true, OverTimeBalance = new TimeSpan(1, 2, 5, 0), FixHoursPerMonth = 12.5m });
            // Read right after the insert, before any other write, so it is the new employee's id.
            int id = _db.GetLastInsertedId("Employee");

            Employee employee = service.GetEmployeeById(id);
            Assert.Equal(new TimeSpan(26, 5, 0), employee.OverTimeBalance);
            Assert.Equal(12.5m, employee.FixHoursPerMonth);

            // Minus 90 minutes checks that a negative balance keeps its sign through update and
            // read.
            employee.OverTimeBalance = TimeSpan.FromMinutes(-90);
            service.UpdateEmployee(employee);
            Assert.Equal(TimeSpan.FromMinutes(-90), service.GetEmployeeById(id).OverTimeBalance);
        }

        [Fact]
        public void LatestRefurbishmentIsTheNewestRefurbishmentOfTheRepair()
        {
            var service = new TimeTrackingService(_db);
            // Two refurbishments of repair 9001, 30 min and then 45 min a month later, plus a
            // newer entry of another task; the expected 45 shows the lookup filters by task before
            // taking the newest.
            service.AddTimeTracking(new TimeTracking { User = "DS", Task = "Refurbishment", Time = TimeSpan.FromMinutes(30), DateCreated = new DateTime(2024, 1, 1), RepairId = 9001 });
            service.AddTimeTracking(new TimeTracking { User = "DS", Task = "Refurbishment", Time = TimeSpan.FromMinutes(45), DateCreated = new DateTime(2024, 2, 1), RepairId = 9001 });
            service.AddTimeTracking(new TimeTracking { User = "DS", Task = "Warenannahme", Time = TimeSpan.FromMinutes(5), DateCreated = new DateTime(2024, 3, 1), RepairId = 9001 });

            Assert.Equal(45, service.GetLatestRefurbishmentByRepairId(9001).Time.TotalMinutes);
            // Repair 9002 has no entries, so the lookup gives null.
            Assert.Null(service.GetLatestRefurbishmentByRepairId(9002));
        }

        [Fact]
        public void TimeTrackingLoadedFromTheListIsDeletedByItsId()
        {
            var service = new TimeTrackingService(_db);
            service.AddTimeTracking(new TimeTracking { User = "DS", Task = "Reparatur", Time = TimeSpan.FromMinutes(20), DateCreated = new DateTime(2024, 4, 1), RepairId = 9003 });

            // The Id comes from the list read, so the list must fill it for the delete to hit the
            // right row.
            TimeTracking loaded = service.GetAllTimeTrackings().Single(t => t.RepairId == 9003);
            service.DeleteTimeTracking(loaded.Id);

            Assert.DoesNotContain(service.GetAllTimeTrackings(), t => t.RepairId == 9003);
        }
    }
}
