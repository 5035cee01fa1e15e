/*
 * Runs the reporting and statistics services end to end against the test database and checks what
 * they return, the rows they store and, for the sales report, the .eml files that reach
 * StandInFixture.MailFolder. SellDevice builds the chain each sale needs: a purchase transaction,
 * its buy-back order, the device, an order and an order line. Each new id is read back right after
 * its insert, which relies on tests in the Database collection never running in parallel with each
 * other. Paid and unpaid purchases differ only in the bank date, and that difference is what
 * separates counted sales from skipped ones.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.bg_workers;
using EigenbelegToolAlpha.Services.bg_workers.Finance;
using EigenbelegToolAlpha.Services.IxritorAutotrade;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.UI.ModelAnalysis;
using MySql.Data.MySqlClient;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    /// <summary>
    /// Model analysis, sales report, HR statistics, KPI counts and the bg-worker status reset.
    /// Each test uses its own model or its own dates in 2031, so rows of other tests don't count.
    /// </summary>
    [Collection("Database")]
    public class AnalysisAndReportTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so each test gets its own
        /// DBManager, shared by the helper and by the services that take one.
        /// </summary>
        private readonly DBManager db = new DBManager();

        /// <summary>Stores a device bought (paid when paid is true) and sold on Back Market; returns the order line id.</summary>
        private int SellDevice(string model, BuyBackGradeDefinition.Grade grade, DateTime shipped, double salesPrice, bool paid)
        {
            var transactions = new TransactionService(db);
            // The purchase is dated 20 days before shipping and a paid one gets a bank date 15
            // days before it, which the report reads back as a sales cycle of 15.
            // DateTime.MinValue is the unpaid form that the abort test relies on.
            transactions.AddTransaction(new Transaction { Date = shipped.AddDays(-20), BankTransactionDate = paid ? shipped.AddDays(-15) : DateTime.MinValue, Reference = "BB-" + Guid.NewGuid(), Amount = 300, Type = "Einkauf", Taxation = "Differenzbesteuerung", SourcingChannel = SourcingChannel.backMarket });
            int transactionId = transactions.GetLastTransactionId();
            // The buy-back order and the device carry the same grade, so the grade a test expects
            // ("C" in the analysis, "A" in the report) is the same whichever record is read.
            new BuyBackOrderService(db).AddBuyBackOrder(new BuyBackOrderOwnSystem { TransactionId = transactionId, BuyBackGrade = grade, OriginalPrice = 300, CounterOfferPrice = 300, OrderId = "BB-" + transactionId, CounterOfferReasons = "" });
            new DeviceService(db).AddDevice(new Device { Brand = "Apple", Model = model, Storage = 128, Condition = grade.ToString(), TransactionId = transactionId, Taxation = "Differenzbesteuerung" });
            int deviceId = db.GetLastInsertedId("Device");
            new OrderService(db).AddOrder(new Order { OrderId = "BM-" + deviceId, SalesChannel = SalesChannel.backMarket, DateShipped = shipped, Price = salesPrice, State = "Versendet" });
            new OrderlineService(db).AddOrderline(new Orderline { Price = salesPrice, Quantity = 1, ProductName = model, SKU = "dev-" + deviceId, OrderId = db.GetLastInsertedId("Order"), DeviceId = deviceId });
            // The order line id lets the processor test pick its own line out of all the lines in
            // the date range.
            return db.GetLastInsertedId("Orderline");
        }

        [Fact]
        public void ModelAnalysisGivesMarginOfSoldDeviceWithItsPurchaseAndShowsIt()
        {
            SellDevice("iPhone 11 Pro", BuyBackGradeDefinition.Grade.C, new DateTime(2032, 2, 1), 500, true);
            db.CreateEntrySafe("MaterialPreferredPart", new[] { "Model", "Part", "Price" }, new[] { "iPhone 11 Pro", "Battery", "25" });
            var combination = new ModelCombination { Id = 1, Model = "iPhone 11 Pro", Storage = 128, Grade = BuyBackGradeDefinition.Grade.C };
            var analyzer = new ModelAnalyzer();
            // The from-date lies before the February 2032 sale, so that sale falls inside the
            // analysed period.
            analyzer.SetFromDate(new DateTime(2032, 1, 1));

            var performances = analyzer.GetPerformance(combination);

            // 500 sold; 300 bought + 10 % + 10 buy-back fee; Back Market 12 % + 4,99; margin VAT (500 - 300) / 1,19 * 0,19;
            // grade C needs only the battery (25).
            double profit = 500 - 340 - 64.99 - 200 / 1.19 * 0.19 - 25;
            // Single() requires that this sale is the only one matching the model, storage 128 and
            // grade C from the from-date; the values are compared to six decimal places.
            Assert.Equal(profit, performances.Single().Profit, 6);
            // With one sale, the average margin is just profit / 500, about 0.0762.
            Assert.Equal(profit / 500, analyzer.GetAverageMarginForCombination(combination).Value, 6);
            using (var form = new ModelAnalysisDetailsForm(combination, new DateTime(2032, 1, 1), performances))
            {
                form.Show();
                // The form shows the margin as a percentage rounded to two places (7.62 here), and
                // the expected text is formatted with the current culture.
                Assert.Contains($"Ø Marge: {Math.Round(profit / 500 * 100, 2)} %", FormDriver.Field<Label>(form, "lblSummary").Text);
            }
        }

        [Fact]
        public void SalesReportStoresOneEntryPerPaidSoldDeviceAndMailsTheDifference()
        {
            // The paid grade A sale at 450 must get an entry. The unpaid grade B sale the next day
            // must not.
            SellDevice("iPhone 12", BuyBackGradeDefinition.Grade.A, new DateTime(2031, 3, 10, 12, 0, 0), 450, true);
            SellDevice("iPhone 12", BuyBackGradeDefinition.Grade.B, new DateTime(2031, 3, 11, 12, 0, 0), 400, false);
            // Mails already in the folder are counted first, so only the mails from the two runs
            // below are compared.
            int mails = Directory.GetFiles(StandInFixture.MailFolder, "*.eml").Length;

            var entries = new SalesReportService(db).GenerateReport(new DateTime(2031, 3, 1), new DateTime(2031, 3, 31, 23, 59, 59));
            // A second run over the same month must add no second entry, which the row count below
            // checks.
            new SalesReportService(db).GenerateReport(new DateTime(2031, 3, 1), new DateTime(2031, 3, 31, 23, 59, 59));

            Assert.Equal(("iPhone 12", "A", 450m), (entries.Single().Product, entries.Single().SourcingGrade, entries.Single().SalesPrice));
            Assert.Equal(1, db.CountQuery("SELECT COUNT(*) FROM `SalesReportEntry` WHERE `SaleDate` BETWEEN '2031-03-01' AND '2031-03-31'"));
            // 40 matches 10 % of the 300 purchase plus the 10 buy-back fee named in the first
            // test.
            Assert.Equal(40m, entries.Single().PurchasePriceVariable);
            Assert.Equal(Math.Round(entries.Single().Profit / 450m * 100, 1), Math.Round(entries.Single().ProfitMargin, 1));
            // Shipped 2031-03-10 12:00 and paid 15 days earlier, on 2031-02-23 12:00, which gives
            // 15.
            Assert.Equal(15, entries.Single().SalesCycle);
            // The two runs together deliver four mails.
            Assert.Equal(mails + 4, Directory.GetFiles(StandInFixture.MailFolder, "*.eml").Length);
        }

        [Fact]
        public void SalesReportAbortsAndStoresNothingAtTwentyMissingPerformances()
        {
            for (int i = 0; i < 20; i++)
            {
                // Twenty unpaid sales give twenty lines without a bank payment, the count at which
                // the report stores nothing.
                SellDevice("iPhone XR", BuyBackGradeDefinition.Grade.D, new DateTime(2031, 5, 2), 200, false);
            }

            var entries = new SalesReportService(db).GenerateReport(new DateTime(2031, 5, 1), new DateTime(2031, 5, 31));

            Assert.Empty(entries);
            Assert.Equal(0, db.CountQuery("SELECT COUNT(*) FROM `SalesReportEntry` WHERE `SaleDate` BETWEEN '2031-05-01' AND '2031-05-31'"));
            // File names start with a time stamp, so the last name after sorting is the newest
            // mail, which must be the error mail.
            Assert.Contains("FEHLER", File.ReadAllText(Directory.GetFiles(StandInFixture.MailFolder, "*.eml").OrderBy(f => f).Last()));
        }

        [Fact]
        public void ProcessorCountsMissingDevicesZeroPricesAndRepeatedLines()
        {
            // The sale is paid, so every line that reaches the bank check passes it and
            // SkippedBankTransactionNull stays 0.
            int line = SellDevice("iPhone 8", BuyBackGradeDefinition.Grade.A, new DateTime(2031, 7, 1), 300, true);
            var orderline = new OrderlineService(db).OnlyReportingGetOrderlinesByDateRange(new DateTime(2031, 7, 1), new DateTime(2031, 7, 2)).Single(o => o.Id == line);
            var processor = new ReportingProcessor();

            // The repeated line counts one SkippedAlreadyExists, DeviceId -1 finds no device, and
            // the copy with Price 0 counts one SkippedOrderPriceZero. Only the first line yields a
            // performance.
            var performances = processor.GetOrderlinePerformances(new[] { orderline, orderline,
                new Orderline { Id = -1, DeviceId = -1, OrderId = orderline.OrderId },
                new Orderline { Id = -2, DeviceId = orderline.DeviceId, OrderId = orderline.OrderId, Price = 0 } }.ToList());

            Assert.Single(performances);
            Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { processor.SkippedAlreadyExists, processor.SkippedDeviceNull, processor.SkippedOrderPriceZero, processor.SkippedBankTransactionNull });
        }

        [Fact]
        public void HRStatisticsFillThePerDayTableWithTheAverageMinutes()
        {
            var timeTracking = new TimeTrackingService(db);
            // TimeSpan(0, 4, 0) is four minutes and (0, 5, 30) is five and a half, so the day
            // averages 4.75 minutes, stored as "5".
            timeTracking.AddTimeTracking(new TimeTracking { User = "Jordan", Task = "Refurbishment", Time = new TimeSpan(0, 4, 0), DateCreated = new DateTime(2031, 9, 3, 9, 0, 0) });
            timeTracking.AddTimeTracking(new TimeTracking { User = "Jordan", Task = "Refurbishment", Time = new TimeSpan(0, 5, 30), DateCreated = new DateTime(2031, 9, 3, 10, 0, 0) });

            new HRStatistics().Execute();

            Assert.Equal("5", db.GetDataTable("SELECT `Jordan` FROM `TimeTracking_AnalysisPerDay` WHERE `Tag` = '03.09.2031'").Rows[0][0]);
            // With a single day in September, the month table holds the same 5, keyed by yyyy-MM
            // instead of the day's dd.MM.yyyy.
            Assert.Equal("5", db.GetDataTable("SELECT `Jordan` FROM `TimeTracking_AnalysisPerMonth` WHERE `Monat` = '2031-09'").Rows[0][0]);
        }

        [Fact]
        public void HRStatisticsAverageTheMonthOverTheDaysWithRecords()
        {
            var timeTracking = new TimeTrackingService(db);
            // Sam's record makes 2 October a day with no record for Jordan. Averaging Jordan over
            // all three days would give (0 + 4 + 6) / 3 ≈ 3.3 instead of 5.
            timeTracking.AddTimeTracking(new TimeTracking { User = "Sam", Task = "Refurbishment", Time = new TimeSpan(0, 3, 0), DateCreated = new DateTime(2031, 10, 2, 9, 0, 0) });
            timeTracking.AddTimeTracking(new TimeTracking { User = "Jordan", Task = "Refurbishment", Time = new TimeSpan(0, 4, 0), DateCreated = new DateTime(2031, 10, 6, 9, 0, 0) });
            timeTracking.AddTimeTracking(new TimeTracking { User = "Jordan", Task = "Refurbishment", Time = new TimeSpan(0, 6, 0), DateCreated = new DateTime(2031, 10, 7, 9, 0, 0) });

            new HRStatistics().Execute();

            Assert.Equal("5", db.GetDataTable("SELECT `Jordan` FROM `TimeTracking_AnalysisPerMonth` WHERE `Monat` = '2031-10'").Rows[0][0]);
        }

        [Fact]
        public void KpiCountsTheMonthsEventsPerUser()
        {
            // OrderCreated entries are held in the dd.MM.yyyy text form; nothing in the program writes them.
            foreach (string time in new[] { "03.11.2031 00:00:00", "30.11.2031 18:00:00", "01.12.2031 00:00:00" })
                db.ExecuteQuery("INSERT INTO `RepairOrderHistory` (`RepairNumber`, `Event`, `MadeByUser`, `Time`) VALUES (980001, 'OrderCreated', 'Sam', @time)", new MySqlParameter("@time", time));

            // Only the first two times fall in November 2031. The entry at 01.12.2031 00:00:00
            // checks that the next month's first midnight is not counted.
            new KPIHandling("11.2031").MainShit();

            var row = db.GetDataTable("SELECT * FROM `KPIOrderCreated` WHERE `MonthFK` = '11.2031'").Rows[0];
            Assert.Equal(("November", 2), (row["Monat"].ToString(), Convert.ToInt32(row["Sam"])));
        }

        [Fact]
        public void ResetSetsEveryBgWorkerStatusToZero()
        {
            // Every status is set to 1 first, so a reset that left any row alone fails the count
            // below.
            db.ExecuteQuery("UPDATE `BgWorkerStatus` SET `Status` = '1'");

            ResetBgWorkerStatus.ExecuteActionMethod();

            Assert.Equal(0, db.CountQuery("SELECT COUNT(*) FROM `BgWorkerStatus` WHERE `Status` <> '0'"));
        }
    }
}
