/*
 * Integration tests that run the program's jobs and file tools end to end. Each test seeds its
 * input as database rows, xlsx files built by Xlsx or CSV lines written to its temp folder. It
 * then runs the job directly, through Program.RunJob or through RunWithDialogs. RunWithDialogs
 * answers file-open dialogs from a queue of paths and collects every message box text. The output
 * is then read back from workbooks and CSV files on the desktop, from database rows, or from sheet
 * values fetched over HTTP by Sheet. Several jobs write fixed desktop file names, so tests that
 * share a file overwrite each other's output, and each test reads its result right after its own
 * run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ClosedXML.Excel;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.Analytics;
using EigenbelegToolAlpha.Services.bg_worker.Finance.Sourcing;
using EigenbelegToolAlpha.Services.bg_workers;
using EigenbelegToolAlpha.Services.Cashflow;
using EigenbelegToolAlpha.Services.Rest;
using EigenbelegToolAlpha.Services.Rest.BMCommissionRefund;
using EigenbelegToolAlpha.Services.SalesPriceFetching;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    /// <summary>
    /// Price jobs, sourcing calculation, buy-back listing files and the Excel tools: each reads small xlsx/csv
    /// files the test writes and leaves its result on the desktop, in the database or in the Google Sheets stand-in.
    /// </summary>
    [Collection("Database")]
    public class ToolJobTests
    {
        private readonly DBManager db = new DBManager();
        /// <summary>
        /// CreateDirectory returns the existing folder or creates it, so the desktop path that the
        /// jobs write to always exists; the static field resolves it once for all tests.
        /// </summary>
        private static readonly string Desktop = Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop)).FullName;
        /// <summary>
        /// A fresh GUID-named temp folder per test instance, so the input files of different tests
        /// never collide.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tooljobs-" + Guid.NewGuid().ToString("N"))).FullName;

        // ---------- price jobs ----------

        [Fact]
        public void PriceFetchingStoresCompetitorPriceOfDevListing()
        {
            // Emptied first so that Single below sees only the row written by this run.
            db.ExecuteQuery("DELETE FROM `BackMarketSalesPricesFetching`");

            new BackMarketPriceFetching().Execute();

            DataRow row = db.GetDataTable("SELECT * FROM `BackMarketSalesPricesFetching` WHERE `Sku` = 'dev-iphone12-64-a'").Rows.Cast<DataRow>().Single();
            // One tuple comparison covers model, storage, condition and price of the stored row.
            Assert.Equal(("iPhone 12", 64, "FUNCTIONAL_FLAWLESS", 349m), ((string)row["Model"], (int)row["Storage"], (string)row["OpticalCondition"], (decimal)row["Price"]));
        }

        [Fact]
        public void SalesPriceWarehouseWritesOneRowPerDayAndGrade()
        {
            db.ExecuteQuery("DELETE FROM `BackMarketSalesPricesFetching`");
            // Two rows for iPhone 11 64 on the same day: FUNCTIONAL_USED at 249.00 and
            // FUNCTIONAL_FLAWLESS at 0.
            db.CreateEntrySafe("BackMarketSalesPricesFetching", new[] { "Model", "Storage", "OpticalCondition", "Price", "Sku", "Date" }, new[] { "iPhone 11", "64", "FUNCTIONAL_USED", "249.00", "dev-1", "2026-12-01 08:00:00" });
            db.CreateEntrySafe("BackMarketSalesPricesFetching", new[] { "Model", "Storage", "OpticalCondition", "Price", "Sku", "Date" }, new[] { "iPhone 11", "64", "FUNCTIONAL_FLAWLESS", "0", "dev-2", "2026-12-01 08:00:00" });

            new SalesPriceWarehouse().UpdateAllData();

            var values = Sheet("iPhone 11 64", "Tabellenblatt1");
            // The header holds the date and three German grade columns; the day's row shows the
            // date as day.month.year and 249 as "249,00" under Gut, while the other grades stay
            // empty, so the 0 price is written as an empty cell and not as "0,00".
            Assert.Equal(new[] { "Datum", "Zustand Gut", "Zustand Sehr Gut", "Zustand Wie Neu" }, values[0].Select(v => (string)v));
            Assert.Equal(new[] { "01.12.2026", "249,00", "", "" }, values[1].Select(v => (string)v));
            // The table was emptied of iPhone 12 prices, so that sheet holds only its header row.
            Assert.Single(Sheet("iPhone 12 64", "Tabellenblatt1"));
        }

        [Fact]
        public void ProfitabilityUploadsAverageProfitAndMarginPerModel()
        {
            db.ExecuteQuery("DELETE FROM `OrderlinePerformance`");
            // Three order lines on two models; each line gets a device of its own, linked through
            // the id read right after the device insert.
            foreach (var (model, gain, margin) in new[] { ("iPhone 12", 60.0, 0.2), ("iPhone 12", 40.0, 0.1), ("iPhone 13", 100.0, 0.25) })
            {
                new Services.DeviceService(db).AddDevice(new Objects.Device { Model = model, Storage = 64 });
                // Profit and margin are formatted with the invariant culture so the values reach
                // the database with a decimal point.
                db.CreateEntrySafe("OrderlinePerformance", new[] { "OrderDate", "Profit", "Marge", "DeviceId" }, new[] { "2026-11-15", gain.ToString(System.Globalization.CultureInfo.InvariantCulture), margin.ToString(System.Globalization.CultureInfo.InvariantCulture), db.GetLastInsertedId("Device").ToString() });
            }

            // The range covers the month in which all three orders were placed.
            new SalesDataProfitability(new DateTime(2026, 11, 1), new DateTime(2026, 11, 30)).Execute();

            var profit = Sheet("PostProfitabilityAbsoluteProfit", "Tabellenblatt1");
            // iPhone 13 has a single order with profit 100, so its average is 100 over a count of
            // 1; it is listed before iPhone 12, whose average is (60 + 40) / 2 = 50 over 2 orders.
            Assert.Equal(new[] { "iPhone 13", "100", "1" }, profit[1].Select(v => (string)v));
            Assert.Equal(new[] { "iPhone 12", "50", "2" }, profit[2].Select(v => (string)v));
            // The margin 0.25 of iPhone 13 appears as 25 in the margin tab.
            Assert.Equal(new[] { "iPhone 13", "25" }, Sheet("PostProfitabilityMargin", "Tabellenblatt1")[1].Take(2).Select(v => (string)v));
        }

        [Fact]
        public void SalesPriceExcelListsEveryPriceUnderHeader()
        {
            // A single row; the output file is named after today's date in yyMMdd form.
            new ExcelHelper().ConvertToExcel(new List<ExcelOutput> { new ExcelOutput { Model = "iPhone 12", Storage = "64", Condition = "A", Price = "349", SKU = "dev-iphone12-64-a" } });

            using (var book = new XLWorkbook(Path.Combine(Desktop, DateTime.Today.ToString("yyMMdd") + "_SalesPrices.xlsx")))
            {
                // Cell A1 holds the header "Modell", and the SKU lands in the fifth column of the
                // first data row.
                Assert.Equal("Modell", book.Worksheet(1).Cell(1, 1).GetString());
                Assert.Equal("dev-iphone12-64-a", book.Worksheet(1).Cell(2, 5).GetString());
            }
        }

        // ---------- sourcing calculation ----------

        [Fact]
        public void SourcingCalculationRatesGermanGradeAOrBOffersOnly()
        {
            // Removes the previous output so the assertions read this run's file; File.Delete does
            // nothing when the file is absent.
            File.Delete(Path.Combine(Desktop, "Gewinnberechnung.xlsx"));
            // Columns sit at the positions the job reads, with empty strings filling the unused
            // ones. Only p1 (de-de, FLAWLESS) and p2 (de-de, GOOD) survive: p3 has market fr-fr,
            // p4 has grade USED and p5 has buybox "None".
            string ekp = Xlsx("einkauf.xlsx",
                new object[] { "product_id", "", "listing_id", "market", "", "sku", "grade", "", "", "", "model", "storage", "buybox" },
                new object[] { "p1", "", "L1", "de-de", "", "sku1", "FUNCTIONAL_FLAWLESS", "", "", "", "iPhone 12", 64, 200.0 },
                new object[] { "p2", "", "L2", "de-de", "", "None", "FUNCTIONAL_GOOD", "", "", "", "iPhone 12", 64, 400.0 },
                new object[] { "p3", "", "L3", "fr-fr", "", "sku3", "FUNCTIONAL_FLAWLESS", "", "", "", "iPhone 12", 64, 100.0 },
                new object[] { "p4", "", "L4", "de-de", "", "sku4", "FUNCTIONAL_USED", "", "", "", "iPhone 12", 64, 100.0 },
                new object[] { "p5", "", "L5", "de-de", "", "sku5", "FUNCTIONAL_FLAWLESS", "", "", "", "iPhone 12", 64, "None" });
            // Sales prices per grade; rows A and B pair with p1 and p2, while the C row is matched
            // by no offer.
            string vkp = Xlsx("verkauf.xlsx",
                new object[] { "Model", "Storage", "Grade", "Price" },
                new object[] { "iPhone 12", 64, "A", 450.0 },
                new object[] { "iPhone 12", 64, "B", 420.0 },
                new object[] { "iPhone 12", 64, "C", 380.0 });

            // The job opens two file dialogs, purchase file first and sales file second, so the
            // order of the paths matters.
            var messages = RunWithDialogs(() => new SourcingCalculationService().Execute(), ekp, vkp);

            Assert.Equal(new[] { "Erfolgreich ausgeführt" }, messages);
            using (var book = new XLWorkbook(Path.Combine(Desktop, "Gewinnberechnung.xlsx")))
            {
                var rows = book.Worksheet(1).RangeUsed().Rows().Skip(1).Select(r => r.Cells().Select(c => c.GetString()).ToArray()).ToList();
                Assert.Equal(new[] { "A", "B" }, rows.Select(r => r[2]));
                // With the cost formula checked below, p1 costs 230 against a grade-A price of 450
                // and p2 costs 400 + 40 + 10 = 450 against 420 for grade B, which is consistent
                // with True and then False in this column.
                Assert.Equal(new[] { "True", "False" }, rows.Select(r => r[9]));
                // The expected text is formatted on the same thread culture the job uses, so the
                // euro format matches whatever that culture is.
                Assert.Equal(200.0.ToString("0.00 €"), rows[0][3]);
                // Buybox 200 plus 10 % plus 10 gives 230.
                Assert.Equal((200 + 200 * 0.1 + 10).ToString("0.00 €"), rows[0][4]);
            }
        }

        // ---------- buy-back listing files ----------

        private string BuyBackListings(string name, params (string Listing, string Price, string Buybox, bool IsBuybox, string Status)[] rows)
        {
            // A 17-column export; every row gets the same fixed market, grade, model and title,
            // and only listing id, price, buybox, is_buybox and status vary.
            var lines = new List<object[]> { new object[] { "product_id", "product_uuid", "listing_id", "market", "price", "sku", "grade_code", "grade", "category", "brand", "model", "storage", "buybox_price", "is_buybox", "status", "price_to_win", "title" } };
            // Product id and SKU are derived from the listing id, such as "p-L1" and "sku-L1",
            // which the expected CSV lines below rely on.
            lines.AddRange(rows.Select(r => new object[] { "p-" + r.Listing, "u", r.Listing, "de-de", r.Price, "sku-" + r.Listing, "FUNCTIONAL_GOOD", "B", "phone", "Apple", "iPhone 12", "64", r.Buybox, r.IsBuybox ? "True" : "False", r.Status, "None", "iPhone 12 64GB" }));
            return Xlsx(name, lines.ToArray());
        }

        [Fact]
        public void ListingExportWritesOfflineAndOnlineImportFiles()
        {
            // L1 is online at 120 and L2 is offline at 90.
            string export = BuyBackListings("export.xlsx", ("L1", "120", "110", false, "Online"), ("L2", "90", "None", false, "Offline"));

            var messages = RunWithDialogs(() => new BuyBackListingExportService().SaveCurrentBuyBackListings(), export);

            Assert.Single(messages);
            // The offline file lists every listing with price 0, whatever its status or price.
            Assert.Equal(new[] { "product_id,listing_id,sku,grade_code,market,price", "p-L1,L1,sku-L1,FUNCTIONAL_GOOD,de-de,0", "p-L2,L2,sku-L2,FUNCTIONAL_GOOD,de-de,0" },
                File.ReadAllLines(Path.Combine(Desktop, "BuyBackListings_offline.csv")));
            // The online file keeps L1's price of 120 but gives the offline L2 a price of 0
            // instead of its 90; Skip(1) drops the header line.
            Assert.Equal(new[] { "p-L1,L1,sku-L1,FUNCTIONAL_GOOD,de-de,120", "p-L2,L2,sku-L2,FUNCTIONAL_GOOD,de-de,0" },
                File.ReadAllLines(Path.Combine(Desktop, "BuyBackListings_online.csv")).Skip(1));
        }

        [Fact]
        public void PriceReviewSuggestsOneBelowMarketBuyboxOnlyWhereOwnPriceIsHigher()
        {
            // Own prices are 130, 100 and 150; L1 and L2 have is_buybox True and L3 False.
            string own = BuyBackListings("own.xlsx", ("L1", "130", "None", true, "Online"), ("L2", "100", "None", true, "Online"), ("L3", "150", "None", false, "Online"));
            // The market file supplies the buybox prices 120, 100 and 90 for the same listings.
            string market = BuyBackListings("market.xlsx", ("L1", "1", "120", false, "Online"), ("L2", "1", "100", false, "Online"), ("L3", "1", "90", false, "Online"));
            var review = new BuyBackPriceReviewService();

            review.ExportReviewResult(Path.Combine(dir, "review.csv"), review.GenerateReview(own, market));

            // Only L1 gets a row: 130 is above 120, so the delta is 10 and the suggestion is
            // 119.0. L2's 100 is not above 100. L3 (150 against 90) is also dropped, and it
            // differs from L1 in its own is_buybox being False.
            Assert.Equal(new[] { "ListingId,SKU,Title,CurrentPrice,PriceToWin,Delta,SuggestedPrice", "\"L1\",\"sku-L1\",\"iPhone 12 64GB\",130,120,10,119.0" },
                File.ReadAllLines(Path.Combine(dir, "review.csv")));
        }

        [Fact]
        public void BuyBackOnlineSnapshotKeepsOnlineListingsWithPrice()
        {
            // L1 is online at 120, L2 is offline and L3 is online at price 0.
            string own = BuyBackListings("snapshot.xlsx", ("L1", "120", "None", false, "Online"), ("L2", "90", "None", false, "Offline"), ("L3", "0", "None", false, "Online"));

            // RunJob returns 0 on success; the file path is passed as the job argument, so no
            // dialog is involved.
            Assert.Equal(0, Program.RunJob("BuyBackOnlineSnapshot", new[] { own }));

            // Only L1 remains: L2 is dropped for being offline and L3 for its price of 0.
            Assert.Equal(new[] { "product_id,listing_id,sku,grade_code,market,price", "p-L1,L1,sku-L1,FUNCTIONAL_GOOD,de-de,120" },
                File.ReadAllLines(Path.Combine(Desktop, "BuyBackPriceView_Import.csv")));
        }

        [Fact]
        public void ImportFileForBuyBackReadsCsvExport()
        {
            string csv = Path.Combine(dir, "export.csv");
            // A semicolon-separated export with the same 17 columns as the xlsx helper builds.
            File.WriteAllLines(csv, new[] { "product_id;product_uuid;listing_id;market;price;sku;grade_code;grade;category;brand;model;storage;buybox_price;is_buybox;status;price_to_win;title",
                "p1;u1;L1;de-de;120;s1;FUNCTIONAL_GOOD;B;phone;Apple;iPhone 12;64;110;False;Online;None;iPhone 12" });

            var list = new ReadCSVExportBuyback().ReadExcelFile(csv);
            new GenerateImportFileForBuyBack().GenerateFileCurrentOnlineState(list);

            // Checked with StartsWith on any line, so only the leading six fields of the listing
            // are pinned.
            Assert.Contains(File.ReadAllLines(Path.Combine(Desktop, "BuyBackListings_online.csv")), l => l.StartsWith("p1,L1,s1,FUNCTIONAL_GOOD,de-de,120"));
        }

        [Fact]
        public void OnlineImportFilesWriteFractionalPriceWithDecimalPoint()
        {
            string online = Path.Combine(Desktop, "BuyBackListings_online.csv");

            // 119.5 must be written as "119.5", with a decimal point and without padding to two
            // places.
            new GenerateImportFileForBuyBack().GenerateFileCurrentOnlineState(new List<ExportObject> { new ExportObject { ProductId = "p1", ListingId = "L1", Sku = "s1", GradeCode = "FUNCTIONAL_GOOD", Market = "de-de", Price = 119.5m } });
            Assert.Equal("p1,L1,s1,FUNCTIONAL_GOOD,de-de,119.5", File.ReadAllLines(online)[1]);

            // The second generator writes the same file again, and its line must be identical to
            // the first.
            new BuyBackListingExportService().GenerateFileCurrentOnlineState(new List<BuyBackListingEntry> { new BuyBackListingEntry { ProductId = "p1", ListingId = "L1", Sku = "s1", GradeCode = "FUNCTIONAL_GOOD", Market = "de-de", Price = 119.5m, Status = "Online" } });
            Assert.Equal("p1,L1,s1,FUNCTIONAL_GOOD,de-de,119.5", File.ReadAllLines(online)[1]);
        }

        [Fact]
        public void ListingsImportKeepsGermanListingsWithStock()
        {
            // 27 columns; Row fills every cell with "x" and then sets product id, EAN, language,
            // quantity, SKU, title and grade at fixed positions.
            var header = Enumerable.Range(1, 27).Select(i => (object)("c" + i)).ToArray();
            object[] Row(string lang, int qty, string ean, string grade = "GOLD") { var r = new object[27]; for (int i = 0; i < 27; i++) r[i] = "x"; r[0] = "pid"; r[7] = ean; r[9] = lang; r[16] = qty; r[17] = "sku"; r[22] = "Apple iPhone 12 64GB - Schwarz"; r[26] = grade; return r; }
            // Only the first row is kept: the second is fr-fr, the third has quantity 0, and the
            // fourth differs from the first by grade PLATINUM.
            string export = Xlsx("bmexport.xlsx", header, Row("de-de", 2, "0194252030479"), Row("fr-fr", 2, "1"), Row("de-de", 0, "2"), Row("de-de", 1, "3", "PLATINUM"));

            RunWithDialogs(() => new ConverterExportFileToImportFile().ProcessEntries(), export);

            var lines = File.ReadAllLines(Path.Combine(Desktop, "Listingsimport.csv"));
            // Header plus the single kept row.
            Assert.Equal(2, lines.Length);
            // The line starts with EAN, product id, SKU and quantity in that order.
            Assert.StartsWith("0194252030479,pid,sku,2,", lines[1]);
        }

        // ---------- Excel tools ----------

        [Fact]
        public void CommissionRefundListsRefundedReturnsNotYetClaimed()
        {
            // Emptied first so that only the returns seeded here reach the output.
            db.ExecuteQuery("DELETE FROM `Return`");
            // Three refunded BackMarket returns: two for the reason Defekt and one, BM-300, for
            // the reason Widerruf.
            foreach (var (orderId, reason) in new[] { ("BM-100", "Defekt"), ("BM-200", "Defekt"), ("BM-300", "Widerruf") })
            {
                db.CreateEntrySafe("Order", new[] { "OrderId", "SalesChannel" }, new[] { orderId, "BackMarket" });
                db.CreateEntrySafe("Return", new[] { "OrderId", "MainReturnReason", "State", "CommentCommissionRefund", "ProofLinkCommissionRefund" }, new[] { db.GetLastInsertedId("Order").ToString(), reason, "Erstattet", "Display defekt " + orderId, "https://beleg/" + orderId });
            }
            // The comparison sheet lists BM-200, so that return counts as already claimed.
            string comparison = Xlsx("comparison.xlsx", "Commission refunds", new object[] { "Order" }, new object[] { "BM-200" });

            var messages = RunWithDialogs(() => new ExecuteScript(comparison).Main());

            Assert.Equal(new[] { "Erfolgreich ausgeführt." }, messages);
            using (var book = new XLWorkbook(Path.Combine(Desktop, "BM Commission Refund.xlsx")))
            {
                var sheet = book.Worksheet("Commission refunds");
                // Only BM-100 is listed, with its comment and proof link in columns 2 and 3; row 3
                // is empty, so BM-200 and BM-300 are left out.
                Assert.Equal(new[] { "BM-100", "Display defekt BM-100", "https://beleg/BM-100" }, sheet.Row(2).Cells(1, 3).Select(c => c.GetString()));
                Assert.True(sheet.Row(3).IsEmpty());
            }
            // The Widerruf return goes to the clipboard instead of the sheet.
            Assert.Equal("BM-300", Clipboard.GetText());
        }

        [Fact]
        public void CommissionRefundWithoutWithdrawalsStillWritesTheList()
        {
            db.ExecuteQuery("DELETE FROM `Return`");
            db.CreateEntrySafe("Order", new[] { "OrderId", "SalesChannel" }, new[] { "BM-400", "BackMarket" });
            db.CreateEntrySafe("Return", new[] { "OrderId", "MainReturnReason", "State" }, new[] { db.GetLastInsertedId("Order").ToString(), "Defekt", "Erstattet" });
            // Deleted first so that a file left by the test above cannot satisfy the assertions.
            File.Delete(Path.Combine(Desktop, "BM Commission Refund.xlsx"));

            // The comparison sheet holds only its header, and no return has the reason Widerruf.
            var messages = RunWithDialogs(() => new ExecuteScript(Xlsx("none.xlsx", "Commission refunds", new object[] { "Order" })).Main());

            Assert.Equal(new[] { "Erfolgreich ausgeführt." }, messages);
            using (var book = new XLWorkbook(Path.Combine(Desktop, "BM Commission Refund.xlsx")))
                Assert.Equal("BM-400", book.Worksheet("Commission refunds").Cell(2, 1).GetString());
        }

        [Fact]
        public void SparePartListOrdersShortfallBelowMinimum()
        {
            // A minimum of 5 displays for iPhone 12; the link table holds no row for iPhone 13.
            db.ExecuteQuery("DELETE FROM `MatchingTableSparePartSupplierLink`");
            db.CreateEntrySafe("MatchingTableSparePartSupplierLink", new[] { "Modell", "Part", "Link", "MinQuantity" }, new[] { "iPhone 12", "Display", "https://lieferant/display12", "5" });
            string csv = Path.Combine(dir, "lager.csv");
            // Each stock line becomes one output row in input order: 3 displays give 5 - 3 = 2, 9
            // displays give 0, and the unmatched iPhone 13 battery gives 0 with the link "N/A".
            File.WriteAllLines(csv, new[] { "Anzahl;Modell;Part;Status;Last edited time;Note", "3;iPhone 12;Display;ok;heute;", "9;iPhone 12;Display;ok;heute;", "1;iPhone 13;Akku;ok;heute;" });

            RunWithDialogs(() => new GenerateSparePartSupplierList().Main(), csv);

            using (var book = new XLWorkbook(Path.Combine(Desktop, "SparePartsOutput.xlsx")))
            {
                var rows = book.Worksheet(1).RangeUsed().Rows().Select(r => string.Join("|", r.Cells().Select(c => c.GetString()))).ToList();
                Assert.Equal(new[] { "Menge|Modell|Artikel|Link", "2|iPhone 12|Display|https://lieferant/display12", "0|iPhone 12|Display|https://lieferant/display12", "0|iPhone 13|Akku|N/A" }, rows);
            }
        }

        [Fact]
        public void ServicePricesImportSkipsDashRows()
        {
            db.ExecuteQuery("DELETE FROM `RepairServiceDetails`");
            // "89,90 €" must be parsed to 89.90, and the "-" row is skipped.
            string file = Xlsx("preise.xlsx", new object[] { "Modell", "Preis" }, new object[] { "iPhone 12", "89,90 €" }, new object[] { "iPhone 13", "-" });

            // Service name and quality are given to the importer, and each stored row carries
            // them.
            new ServicePricesImporter(file, "Displaytausch", "Original").Execute();

            DataRow row = db.GetDataTable("SELECT * FROM `RepairServiceDetails`").Rows.Cast<DataRow>().Single();
            Assert.Equal(("iPhone 12", "Displaytausch", "Original", 89.90m), ((string)row["Model"], (string)row["Name"], (string)row["Quality"], (decimal)row["Price"]));
        }

        [Fact]
        public void ReturnAnalyticsFillsRawDataSheet()
        {
            db.ExecuteQuery("DELETE FROM `Return`");
            new Services.DeviceService(db).AddDevice(new Objects.Device { Model = "iPhone 12", Storage = 64 });
            int device = db.GetLastInsertedId("Device");
            // A display spare part tied to the device, which shows up as the "Display JK Incell"
            // text in column 6.
            db.CreateEntrySafe("SparePart", new[] { "Type", "Brand", "Quality", "DeviceId" }, new[] { "Display", "JK", "Incell", device.ToString() });
            db.CreateEntrySafe("Order", new[] { "OrderId", "SalesChannel" }, new[] { "BM-400", "BackMarket" });
            db.CreateEntrySafe("Return", new[] { "OrderId", "DeviceId", "State", "DateCreated" }, new[] { db.GetLastInsertedId("Order").ToString(), device.ToString(), "Offen", "2026-12-02 10:00:00" });
            string file = Path.Combine(Desktop, "Return Analytics.xlsx");
            // The job fills an existing workbook, so a file with a "raw data" sheet and a header
            // in A1 is created first and the job writes from row 2.
            using (var book = new XLWorkbook()) { book.AddWorksheet("raw data").Cell(1, 1).Value = "Model"; book.SaveAs(file); }

            // The range is chosen to contain the return's creation time.
            var messages = RunWithDialogs(() => new ReturnDataAnalytics(new DateTime(2026, 12, 1), new DateTime(2026, 12, 3)).Execute());

            Assert.Equal(new[] { "Erfolgreich ausgeführt." }, messages);
            using (var book = new XLWorkbook(file))
                Assert.Equal(new[] { "iPhone 12", "", "BackMarket", "Yes", "Yes", "Display JK Incell" }, book.Worksheet("raw data").Row(2).Cells(1, 6).Select(c => c.GetString()));
        }

        // ---------- PayLater invoicing, device import from the second database ----------

        [Fact]
        public void BudgetInvoiceIsCreatedInLexofficeAndStoredWithPeriodStart()
        {
            db.ExecuteQuery("DELETE FROM `PayLaterInvoice`");

            // The fill delegate handles two dialog kinds, the date range form and an amount
            // prompt; for anything else it returns false, and RunWithDialogs then treats the
            // dialog as a file dialog or a message box.
            var messages = RunWithDialogs(() => new PayLaterInvoicingHandler().ExecuteBudgetInvoiceProcedure(), dialog =>
            {
                if (dialog is UI.HelperForms.DateRangeSelectorForm)
                {
                    FormDriver.Field<DateTimePicker>(dialog, "dtpStart").Value = new DateTime(2026, 12, 1);
                    FormDriver.Field<DateTimePicker>(dialog, "dtpEnd").Value = new DateTime(2026, 12, 31);
                    // Clicking OK on the range form commits the start and end dates chosen above.
                    FormDriver.Field<Button>(dialog, "btnOk").PerformClick();
                    return true;
                }
                // Dialogs without a TextBox, such as message boxes, give null here and are closed
                // and collected instead.
                var amount = AllControls(dialog).OfType<TextBox>().FirstOrDefault();
                if (amount == null)
                    return false;
                amount.Text = "250";
                // Replace strips the "&" mnemonic marker so that a caption like "&OK" still
                // matches.
                AllControls(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "OK").PerformClick();
                return true;
            });

            Assert.Empty(messages);
            var invoice = new Services.ModelServices.PayLaterInvoiceService(db).GetAllPayLaterInvoicesAsList().Single();
            // The stored start of the period equals the start date picked in the range form.
            Assert.Equal((250m, "Abschlagsrechnung", new DateTime(2026, 12, 1)), (invoice.InvoiceAmount, invoice.Type, invoice.PeriodStartDate));
            Assert.False(string.IsNullOrEmpty(invoice.LexofficeInvoiceId));
            // The PDF name uses today's date, not the invoice period.
            Assert.True(File.Exists(Path.Combine(Desktop, $"Abschlagsrechnung {DateTime.Now:yyyy-MM-dd}.pdf")));
        }

        [Fact]
        public void DeviceImportCopiesDeviceWithItsTransactionAndRepairFromSecondDatabase()
        {
            var second = new Services.PayLaterMigration.DBAccessJalvizo();
            // The rows are created in dependency order, because the device row needs the
            // transaction id and the repair id read back here.
            second.CreateEntry("Transaction", new[] { "Date", "Reference", "TransactionText", "Amount", "Type", "Taxation", "SourcingChannel", "CustomerId" }, new[] { "2026-12-01", "BB-77", "Ankauf", "180", "Einkauf", "Differenzbesteuerung", "BackMarket", "1" });
            int transaction = second.GetLastInsertedId("Transaction");
            second.CreateEntry("Repair", new[] { "CommentArrivalOfGoods", "State" }, new[] { "Akku 81 %", "Getestet" });
            int repair = second.GetLastInsertedId("Repair");
            second.CreateEntry("RepairDefect", new[] { "RepairId", "Defect" }, new[] { repair.ToString(), "Akku" });
            second.CreateEntry("Device", new[] { "RepairId", "IMEI", "Model", "Brand", "Storage", "TransactionId" }, new[] { repair.ToString(), "356789012345670", "iPhone 13", "Apple", "128", transaction.ToString() });

            // The repair id in the second database is the only argument; 0 means success.
            Assert.Equal(0, Program.RunJob("DeviceImport", new[] { repair.ToString() }));

            // The imported device is the last Device row inserted into the main database.
            var device = new DeviceService(db).GetDeviceById(db.GetLastInsertedId("Device"));
            Assert.Equal(("iPhone 13", 128, "356789012345670"), (device.Model, device.Storage, device.IMEI));
            // The transaction and the repair are found through the ids the copied device refers
            // to, so the copies must be linked to it in the main database.
            var copiedTransaction = new TransactionService(db).GetTransactionById(device.TransactionId);
            Assert.Equal(("BB-77", 180.0), (copiedTransaction.Reference, copiedTransaction.Amount));
            var copiedRepair = new RepairService(db).GetRepairById(device.RepairId);
            Assert.Equal(("Akku 81 %", "Getestet", "Akku"), (copiedRepair.CommentArrivalOfGoods, copiedRepair.State, copiedRepair.Defects.Single()));
        }

        // ---------- helpers ----------

        private string Xlsx(string name, params object[][] rows) => Xlsx(name, "Tabelle1", rows);

        /// <summary>
        /// Writes rows to a new workbook at 1-based cells. Strings go through SetValue and stay
        /// text, for example "89,90 €", while numbers go through Value as numeric cells. With no
        /// rows, the file holds only the empty sheet.
        /// </summary>
        private string Xlsx(string name, string sheetName, params object[][] rows)
        {
            string path = Path.Combine(dir, name);
            using (var book = new XLWorkbook())
            {
                var sheet = book.AddWorksheet(sheetName);
                for (int r = 0; r < rows.Length; r++)
                    for (int c = 0; c < rows[r].Length; c++)
                        if (rows[r][c] is string s) sheet.Cell(r + 1, c + 1).SetValue(s); else sheet.Cell(r + 1, c + 1).Value = rows[r][c];
                book.SaveAs(path);
            }
            return path;
        }

        /// <summary>The rows of one tab in the Google Sheets stand-in.</summary>
        private static JArray Sheet(string spreadsheet, string tab)
        {
            // Spreadsheet and tab names are URL-escaped, so "iPhone 11 64" becomes
            // "iPhone%2011%2064".
            string url = System.Configuration.ConfigurationManager.AppSettings["GoogleSheetsBaseUrl"] + "/" + Uri.EscapeDataString(spreadsheet) + "/values/" + Uri.EscapeDataString(tab);
            using (var client = new WebClient { Encoding = System.Text.Encoding.UTF8 })
                return (JArray)JObject.Parse(client.DownloadString(url))["values"];
        }

        /// <summary>
        /// Runs a tool the way a user does: each open-file dialog it shows gets the next path and is confirmed,
        /// each message box is closed; returns the message box texts.
        /// </summary>
        private static List<string> RunWithDialogs(Action tool, params string[] paths) => RunWithDialogs(tool, f => false, paths);

        /// <summary>
        /// The fill delegate sees each new dialog first. A dialog with an editable (DropDown) combo
        /// box is treated as a file dialog: it gets the next queued path and is confirmed with its
        /// Open or Öffnen button. Dequeue throws when a tool opens more file dialogs than there are
        /// paths.
        /// </summary>
        private static List<string> RunWithDialogs(Action tool, Func<Form, bool> fill, params string[] paths)
        {
            var queue = new Queue<string>(paths);
            return FormDriver.Click(tool, dialog =>
            {
                if (fill(dialog))
                    return true;
                var fileName = AllControls(dialog).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                if (fileName == null)
                    return false;
                fileName.Text = queue.Dequeue();
                AllControls(dialog).OfType<Button>().First(b => b.Text.Contains("Open") || b.Text.Contains("Öffnen")).PerformClick();
                return true;
            });
        }

        /// <summary>
        /// Depth-first, parent before children, so nested controls of any depth are found.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
    }
}
