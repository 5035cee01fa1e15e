/*
 * Checks the monthly reporting job and the reporting readers. Each test seeds transactions,
 * devices, orders, repair history or bank transactions, either with raw INSERTs or through
 * services. It then runs the job, a fetcher or a cost categoriser for one month and reads the
 * stored figures back with scalar queries. Insert wraps a parameterised INSERT that returns the
 * new row's id, and Value wraps SelectSum. Because months are kept apart per test, the queries
 * filter only on year and month.
 */
using System;
using System.Data;
using System.Linq;
using EigenbelegToolAlpha.APIHandler.Qonto;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.ConstsAndEnums.Reporting;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.Reporting;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.Analytics.Reporting;
using EigenbelegToolAlpha.Services.bg_workers;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.Services.Reporting;
using MySql.Data.MySqlClient;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    /// <summary>Each test uses its own month of 2018/2019, which no other test writes.</summary>
    [Collection("Database")]
    public class ReportingTests
    {
        private readonly DBManager _db = new DBManager();

        private int Insert(string table, string columns, params object[] values)
        {
            _db.ExecuteQuery($"INSERT INTO `{table}` ({columns}) VALUES ({string.Join(", ", values.Select((v, i) => "@p" + i))})", values.Select((v, i) => new MySqlParameter("@p" + i, v)).ToArray());
            return _db.GetLastInsertedId(table);
        }

        /// <summary>
        /// Used for any single-number query, not only sums; the result always comes back as a
        /// double.
        /// </summary>
        private double Value(string query, params MySqlParameter[] parameters) => _db.SelectSum(query, parameters);

        [Fact]
        public void MonthlyReportingJobStoresRevenueAndProfitOfAMonthWithASaleAndAPurchase()
        {
            // The January purchase of 200 from Back Market is linked to the device, which gives
            // the February sale a purchase cost.
            int transaction = Insert("Transaction", "Date, BankTransactionDate, Amount, SourcingChannel", "2019-01-20", "2019-01-22", 200, "BackMarket");
            int device = Insert("Device", "Model, TransactionId, Taxation", "iPhone 12", transaction, "Regelbesteuerung");
            // Shipped in the evening of the month's last day: still in the month.
            int order = Insert("Order", "OrderId, SalesChannel, DateShipped, Price", "RP-2019-02", "BackMarket", "2019-02-28 18:00:00", 400);
            int orderline = Insert("Orderline", "Price, Quantity, OrderId, DeviceId", 400, 1, order, device);
            // The device's FirstOrderLineId can only be set after the line exists, since the line
            // needs the device id first. The id is passed as a string.
            _db.ExecuteQuery("UPDATE `Device` SET `FirstOrderLineId` = @line WHERE `Id` = @id", new MySqlParameter("@line", orderline.ToString()), new MySqlParameter("@id", device));
            var history = new RepairOrderHistoryService(_db);
            // Repair 1 is marked Tested and then Finished in February by two different users. Each
            // user's count of 1 is checked in StoragedDevices and RepairFinishedDevice.
            history.CreateRepairOrderHistory(new RepairOrderHistory { RepairNumber = 1, Event = RepairStates.Tested.Value, MadeByUser = "Sam", Time = new DateTime(2019, 2, 3, 9, 0, 0) });
            history.CreateRepairOrderHistory(new RepairOrderHistory { RepairNumber = 1, Event = RepairStates.Finished.Value, MadeByUser = "Jordan", Time = new DateTime(2019, 2, 27, 17, 0, 0) });

            new MonthlyReportingJob().Execute(new[] { "2019", "2" });
            // The job runs twice for the same month. The last assertion counts the Back Market
            // revenue rows, which must still be 1, so a rerun must not add a duplicate row.
            new MonthlyReportingJob().Execute(new[] { "2019", "2" });

            const string month = "`Year` = 2019 AND `Month` = 2";
            Assert.Equal(400, Value($"SELECT `Revenue` FROM `RevenueStream` WHERE {month} AND `SalesChannel` = 'BackMarket'"));
            Assert.Equal(1, Value($"SELECT `PurchasedDevices` FROM `Sourcing` WHERE {month} AND `SourcingChannel` = 'BackMarket'"));
            Assert.Equal(400, Value($"SELECT `Revenue` FROM `RelationProfitRevenue` WHERE {month}"));
            double profit = Value($"SELECT `Profit` FROM `ProfitStream` WHERE {month} AND `ProfitSource` = @source", new MySqlParameter("@source", BusinessSections.b2cTrading));
            // Revenue of 400 less the purchase of 200 leaves at most 200, and the profit must be
            // at least 1.
            Assert.InRange(profit, 1, 200);
            // RelationProfitRevenue must hold the same profit, compared to 6 decimal places.
            Assert.Equal(profit, Value($"SELECT `Profit` FROM `RelationProfitRevenue` WHERE {month}"), 6);
            Assert.Equal(1, Value($"SELECT `Count` FROM `StoragedDevices` WHERE {month} AND `User` = 'Sam'"));
            Assert.Equal(1, Value($"SELECT `Count` FROM `RepairFinishedDevice` WHERE {month} AND `User` = 'Jordan'"));
            Assert.Equal(1, Value($"SELECT COUNT(*) FROM `RevenueStream` WHERE {month} AND `SalesChannel` = 'BackMarket'"));
        }

        [Fact]
        public void MonthWithoutSalesStoresZeroMarginAndRate()
        {
            // This overload takes year and month as ints, while the other test passes strings.
            new MonthlyReportingJob().Execute(2018, 1);

            // With no sales the Margin row must still exist exactly once and hold 0, as must the
            // reimbursement rate, and neither may be missing.
            DataRow margin = _db.GetDataTable("SELECT * FROM `Margin` WHERE `Year` = 2018 AND `Month` = 1").Rows.Cast<DataRow>().Single();
            Assert.Equal(0.0, Convert.ToDouble(margin["Value"]));
            Assert.Equal(0.0, Value("SELECT `ReimbursementRate` FROM `RelationReimbursementsRevenue` WHERE `Year` = 2018 AND `Month` = 1"));
        }

        [Fact]
        public void ChartDataPivotsTheStoredMonthsAndQuarters()
        {
            var service = new ReportingObjectService(_db);
            // April has 1000 from Back Market; May has 500 from Back Market and 250 from eBay. The
            // monthly pivot gives one row per month labelled "month year", with currency strings
            // such as "0€" for April's missing eBay revenue. The quarterly pivot sums the second
            // quarter's Back Market revenue to the number 1500.0.
            service.AddRevenueStream(new RevenueStream { Year = 2019, Month = 4, SalesChannel = SalesChannel.backMarket, Revenue = 1000 });
            service.AddRevenueStream(new RevenueStream { Year = 2019, Month = 5, SalesChannel = SalesChannel.backMarket, Revenue = 500 });
            service.AddRevenueStream(new RevenueStream { Year = 2019, Month = 5, SalesChannel = SalesChannel.ebay, Revenue = 250 });
            service.CreateCostsDigitalTools(new[] { new Objects.Reporting.Costs.CostEntry { Year = 2019, Month = 5, Name = "Ionos", Category = CostCategories.digitalTools, Amount = 49 } }.ToList());
            var fetcher = new DataFetcher();

            DataTable monthly = fetcher.GetRevenueStreamData(new DateTime(2019, 4, 1), new DateTime(2019, 5, 31));
            DataTable quarterly = fetcher.GetQuarterlyRevenueStreamData(new DateTime(2019, 4, 1), new DateTime(2019, 6, 30));
            // GetAllCostsByCategory takes no arguments; the month it reads is the one set in the
            // static DataProcessor fields just before the call.
            DataProcessor.Year = 2019;
            DataProcessor.Month = 5;
            DataTable costs = fetcher.GetAllCostsByCategory();

            Assert.Equal(new[] { "4 2019", "5 2019" }, monthly.Rows.Cast<DataRow>().Select(r => r["Monat"]).ToArray());
            Assert.Equal("0€", monthly.Rows[0][SalesChannel.ebay]);
            Assert.Equal("250€", monthly.Rows[1][SalesChannel.ebay]);
            DataRow quarter = quarterly.Rows.Cast<DataRow>().Single();
            Assert.Equal("2 2019", quarter["Quartal"]);
            Assert.Equal(1500.0, quarter[SalesChannel.backMarket]);
            Assert.Equal(49.0, costs.Rows.Cast<DataRow>().Single(r => (string)r["Kategorie"] == CostCategories.digitalTools)["Wert"]);
        }

        [Fact]
        public void StaffCostsCountOnlyDebitsOfTheMonthAndMergeTheInsurers()
        {
            var qonto = new QontoTransactionService(_db);
            // All three timestamps are set to the settle time, so the month boundary applies the
            // same whichever date the categoriser reads.
            void Add(string label, float amount, string side, string settled) => qonto.AddQontoTransaction(new QontoTransaction
            {
                TransactionId = Guid.NewGuid().ToString(), Label = label, Amount = amount, Side = side, Reference = "",
                SettledAt = DateTime.Parse(settled), EmittedAt = DateTime.Parse(settled), UpdatedAt = DateTime.Parse(settled)
            });
            // Expected: the two insurer debits, 300 + 100, merge into one entry of 400 named Lohn
            // Nebenkosten. The 1200 debit at noon on 31 July falls inside [1 July, 1 August),
            // while the 50 credit and the debit on 1 August are left out.
            Add("Knappschaft", 300, "debit", "2018-07-15");
            Add("mhplus BKK", 100, "debit", "2018-07-15");
            Add("Jan Muster", 1200, "debit", "2018-07-31 12:00:00");
            Add("Jan Muster", 50, "credit", "2018-07-20");
            Add("Jan Muster", 1200, "debit", "2018-08-01 12:00:00");

            // The context holds year, month and a range whose end is the first day of the next
            // month.
            var entries = new BankCostCategorizer().GetCostEntriesForCategory("Staff Payments",
                new ReportingContext(2018, 7, new DateTime(2018, 7, 1), new DateTime(2018, 8, 1)));

            Assert.Equal(new[] { ("Jan Muster", 1200.0), ("Lohn Nebenkosten", 400.0) },
                entries.OrderBy(e => e.Name).Select(e => (e.Name, e.Amount)).ToArray());
            Assert.All(entries, e => Assert.Equal(CostCategories.staff, e.Category));
        }

        [Fact]
        public void BroadcastFeeIsReportedWithRent()
        {
            var qonto = new QontoTransactionService(_db);
            // Two debits of 100 on 3 September, one for the premises and one for the broadcast
            // fee. Both must come back as rent under fixed names, in that order.
            foreach (string label in new[] { "Deutsche Industriebau Group", "ARD ZDF Rundfunk Beitragsservice" })
            {
                qonto.AddQontoTransaction(new QontoTransaction { TransactionId = Guid.NewGuid().ToString(), Label = label, Amount = 100, Side = "debit",
                    Reference = "", SettledAt = new DateTime(2018, 9, 3), EmittedAt = new DateTime(2018, 9, 3), UpdatedAt = new DateTime(2018, 9, 3) });
            }
            var assembler = new ReportingDataAssembler();
            // SetContext must come before GetRentCosts, which reads the month from the assembler.
            assembler.SetContext(new ReportingContext(2018, 9, new DateTime(2018, 9, 1), new DateTime(2018, 10, 1)));

            var rent = assembler.GetRentCosts();

            Assert.Equal(new[] { "Musterstraße Hauptbüro", "Rundfunkbeitrag" }, rent.Select(e => e.Name).ToArray());
            Assert.All(rent, e => Assert.Equal(CostCategories.rent, e.Category));
        }
    }
}
