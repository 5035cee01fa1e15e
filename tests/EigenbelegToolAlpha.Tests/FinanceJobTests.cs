using System;
using System.IO;
using System.Linq;
using System.Text;
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.Calculation;
using EigenbelegToolAlpha.Services.Cashflow;
using EigenbelegToolAlpha.Services.CashflowNew;
using CashflowCalculation = EigenbelegToolAlpha.Services.CashflowNewApproach.CashflowCalculation;
using EigenbelegToolAlpha.Services.IxritorAutotrade;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.Services.Rest;
using MySql.Data.MySqlClient;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    /// <summary>
    /// Qonto import, bank matching with Eigenbeleg and the buy-back budget, against the Qonto section of
    /// StandInData.json: two accounts with 12500,50 € and 3000 €, three settled transactions and one pending.
    /// </summary>
    [Collection("Database")]
    public class FinanceJobTests
    {
        private readonly DBManager db = new DBManager();

        [Fact]
        public void ImportStoresEachSettledStandInTransactionOnce()
        {
            // Empties the table so the stored set is exactly what the import writes.
            db.ExecuteQuery("DELETE FROM `QontoTransaction`");

            new ImportQontoTransactions().ExecuteImport();
            // A second import must not duplicate rows, and the pending transaction must never be
            // stored.
            new ImportQontoTransactions().ExecuteImport();

            var stored = new QontoTransactionService(db).GetAllQontoTransactions();
            Assert.Equal(new[] { "muster-beispiel-1-transaction-101", "muster-beispiel-1-transaction-102", "muster-beispiel-2-transaction-201" },
                stored.Select(t => t.TransactionId).OrderBy(id => id));
            // 152040 cents is 1520,40 €.
            Assert.Equal(152040, stored.Single(t => t.TransactionId == "muster-beispiel-1-transaction-102").AmountCents);
        }

        [Fact]
        public void MatchingLinksBankTransactionToPurchaseAndStoresEigenbeleg()
        {
            var md = new MasterDataService(db).GetMasterDataById(1);
            // Master data and its address go into static fields that the Eigenbeleg PDF is built
            // from.
            UserFileManagement.MasterData = md;
            UserFileManagement.MasterDataAddress = new AddressService(db).GetAddressById(md.AddressId);
            // Asserted later as the MadeByUser of the repair history entry.
            UserFileManagement.System = "System";
            new AddressService(db).CreateAddress(new Address { FirstName = "Max", LastName = "Mustermann", Street = "Hauptstraße", HouseNumber = 5, ZipCode = "10115", City = "Berlin", Country = "DE" });
            new CustomerService(db).AddCustomer(new Customer { Name = "Max Mustermann", AddressId = db.GetLastInsertedId("Address") });
            var transactions = new TransactionService(db);
            // The reference ties this purchase to a bank transaction; the asserts expect its 285.9
            // to be replaced by the bank amount of 250 and its bank date to be set.
            transactions.AddTransaction(new Transaction { Date = DateTime.Now, Reference = "BB-2026-000301", Amount = 285.9, Type = "Einkauf", Taxation = "Differenzbesteuerung", SourcingChannel = "BackMarket", CustomerId = db.GetLastInsertedId("Customer") });
            int purchase = transactions.GetLastTransactionId();
            // A reference with no bank transaction behind it, which must stay unprocessed.
            transactions.AddTransaction(new Transaction { Date = DateTime.Now, Reference = "BB-2026-999999", Amount = 99, Type = "Einkauf", CustomerId = db.GetLastInsertedId("Customer") });
            int unpaid = transactions.GetLastTransactionId();
            // Links repair 4711 to the purchase, so the match writes a "Bankabbuchung" history
            // entry for that repair number.
            new DeviceService(db).AddDevice(new Device { RepairId = 4711, Brand = "Apple", Model = "iPhone 12", Storage = 64, IMEI = "356789012345678", TransactionId = purchase });

            // Taken before the run, since the new file number must lie between this value and the
            // highest id after the run.
            int nextNumber = db.GetLastInsertedId("Eigenbeleg") + 1;
            // Run with 1 December 2026, before the 10 December bank date that the purchase is
            // matched to.
            new BankTransactionMatchingService().Execute(new DateTime(2026, 12, 1));

            Assert.Equal(250.0, transactions.GetTransactionById(purchase).Amount);
            Assert.Equal(new DateTime(2026, 12, 10, 9, 0, 0), transactions.GetTransactionById(purchase).BankTransactionDate);
            Assert.Equal(0, db.CountQuery("SELECT COUNT(*) FROM `Transaction` WHERE `Id` = @id AND `IsPricePostProcessed` = 1", new MySqlParameter("@id", unpaid)));
            // Single asserts exactly one Eigenbeleg row for the purchase.
            var pdf = db.GetDataTable("SELECT * FROM `Eigenbeleg` WHERE `TransactionId` = @id", new MySqlParameter("@id", purchase)).Rows.Cast<System.Data.DataRow>().Single();
            // Named after the highest id plus one at its time (other purchases of the run may come first)
            Assert.InRange(int.Parse(pdf["FileName"].ToString().Replace("Eigenbeleg_", "").Replace(".pdf", "")), nextNumber, db.GetLastInsertedId("Eigenbeleg"));
            // Decodes the stored Base64 and checks the PDF header.
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(Convert.FromBase64String(pdf["Base64EncodedString"].ToString())));
            Assert.Equal(1, db.CountQuery("SELECT COUNT(*) FROM `RepairOrderHistory` WHERE `RepairNumber` = 4711 AND `Event` = 'Bankabbuchung' AND `MadeByUser` = 'System'"));
        }

        [Fact]
        public void MatchingLeavesPurchaseWithoutReferenceUnpaid()
        {
            // Only the row below is open, so no purchase left by another test is matched
            db.ExecuteQuery("UPDATE `Transaction` SET `IsPricePostProcessed` = 1");
            var transactions = new TransactionService(db);
            // An empty reference can match no bank transaction, so the amount stays 99 and the row
            // stays open.
            transactions.AddTransaction(new Transaction { Date = DateTime.Now, Reference = "", Amount = 99, Type = "Einkauf" });
            int withoutReference = transactions.GetLastTransactionId();

            new BankTransactionMatchingService().Execute(new DateTime(2026, 12, 1));

            Assert.Equal(99.0, transactions.GetTransactionById(withoutReference).Amount);
            Assert.Equal(0, db.CountQuery("SELECT COUNT(*) FROM `Transaction` WHERE `Id` = @id AND `IsPricePostProcessed` = 1", new MySqlParameter("@id", withoutReference)));
        }

        [Fact]
        public void DailyJobMailsBalanceMinusBuyBacksStillToPay()
        {
            SetOpenBuyBacks();

            new IxritorAutoTradeManager().ExecuteDailyJob();

            // File names sort in time order here, so Last picks the newest budget mail.
            string mail = Directory.GetFiles(StandInFixture.MailFolder, "*.eml").OrderBy(f => f).Select(File.ReadAllText)
                .Last(text => text.Contains("Subject: bg worker: Ankauf Budget"));
            // The body follows the first blank line after the headers and is Base64-encoded UTF-8
            // text.
            string body = Encoding.UTF8.GetString(Convert.FromBase64String(mail.Substring(mail.IndexOf("\r\n\r\n") + 4).Trim()));
            // 12500,50 + 3000 = 15500,50, minus the 208 still to pay gives 15292,50; the paid
            // 285,90 is not subtracted. The interpolation uses the current culture, as the mail
            // text must.
            Assert.Equal($"Ixritor | Simulierter Kontostand: {15292.50m}€", body);
        }

        [Fact]
        public void BudgetReachedTakesPurchaseOfflineWhenBalanceFallsBelowPuffer()
        {
            SetOpenBuyBacks();
            // A buffer of 16000 for today lies above the simulated 15292,50, so the budget counts
            // as reached.
            var plan = new CashflowCalculation { StartDate = DateTime.Today, EndDate = DateTime.Today.AddDays(1), Puffer = 16000, Comment = "Test" };
            new CashflowCalculationService(db).AddCashflowCalculation(plan);

            // Collects the messages shown while Main runs.
            var messages = FormDriver.Click(() => new BuyBackBudgetControlling().Main());
            // Reads the flag before it is restored on the next line.
            string purchaseOnline = db.GetDataTable("SELECT `Nummer` FROM `Config` WHERE `Typ` = 'IsPurchaseOnline'").Rows[0][0].ToString();
            db.ExecuteQuery("UPDATE `Config` SET `Nummer` = 'yes' WHERE `Typ` = 'IsPurchaseOnline'");
            // Removes the test plan before the asserts, so a failure does not leave it in place
            // for other tests.
            db.ExecuteQuery("DELETE FROM `CashflowCalculation` WHERE `Comment` = 'Test'");

            Assert.StartsWith("Der Ankauf muss offline gestellt werden.", Assert.Single(messages));
            Assert.Equal("no", purchaseOnline);
        }

        [Fact]
        public void WithoutPlanForTodayBudgetIsNotReached()
        {
            // Removes every plan that covers now, and without a plan the budget is never reached.
            db.ExecuteQuery("DELETE FROM `CashflowCalculation` WHERE `StartDate` <= NOW() AND `EndDate` >= NOW()");

            Assert.False(new AccountBalanceSimulator().IsBudgetReached());
        }

        [Fact]
        public void TurnOffAllListingsSetsEveryBuyBackPriceToZero()
        {
            var backMarket = new BackMarketAPIHandler();
            // Snapshot of the prices so they can be put back after the switch-off.
            var before = backMarket.GetAllBuyBackListings();

            new PurchaseController().TurnOffAllListings();

            var after = backMarket.GetAllBuyBackListings();
            // Prices are restored before the assert, so a failure does not leave all listings at
            // zero.
            before.ForEach(l => backMarket.UpdateBuyBackListing(l.ListingId, l.Prices["DE"].Amount));
            // Prices come back as strings, so zero is "0".
            Assert.All(after, l => Assert.Equal("0", l.Prices["DE"].Amount));
        }

        /// <summary>One buy-back still to pay (208 €) and one paid, so the simulated balance is 15500,50 − 208.</summary>
        private void SetOpenBuyBacks()
        {
            // Clears all cashflows so only the two below enter the balance.
            db.ExecuteQuery("DELETE FROM `BuyBackOrderCashflow`");
            var cashflows = new BuyBackOrderCashflowService(db);
            cashflows.AddBuyBackOrderCashflow(new BuyBackOrderCashflow { OrderId = "BB-2026-000302", State = "TO_SEND", PriceWithFees = 208m, LastModification = DateTime.Now, ShippingDate = DateTime.Now });
            cashflows.AddBuyBackOrderCashflow(new BuyBackOrderCashflow { OrderId = "BB-2026-000301", State = "PAID", PriceWithFees = 285.90m, LastModification = DateTime.Now, ShippingDate = DateTime.Now });
        }
    }
}
