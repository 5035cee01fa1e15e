/*
 * Entry point that either runs one named background job from the command line or starts the
 * signed-in Windows Forms application. Both paths first register the PDF font resolver and load
 * the System user and the company master data into UserFileManagement. With --job, RunJob looks
 * the name up in Jobs, passes the remaining arguments and turns success or any exception into exit
 * code 0 or 1. Otherwise a sign-in dialog must succeed before the dashboard opens, and the message
 * loop ends once no form is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.UI;

namespace EigenbelegToolAlpha
{
    /// <summary>
    /// Jobs read their arguments by position from jobArgs, so a job given too few, such as
    /// PushSKUsToDB with none, throws at jobArgs[0] and RunJob returns 1. Dates go through
    /// DateTime.Parse in the current culture. SalesReportService given two dates covers the first
    /// date from midnight to 23:59:59 of the second; given fewer, it covers all of yesterday,
    /// midnight to 23:59:59. SalesDataProfitability likewise needs both dates or takes the last
    /// month up to today. KPIHandling without an argument takes last month as MM.yyyy, so a run in
    /// March passes 02 and the year.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The background jobs that `--job Name [args]` runs, each through its class's own run method.
        /// </summary>
        internal static readonly Dictionary<string, Action<string[]>> Jobs = new Dictionary<string, Action<string[]>>
        {
            { "MarketplaceStockUpdater", jobArgs => new MarketplaceStockUpdater().ExecuteNewStock() },
            { "InventoryErrorController", jobArgs => new Services.MultiChannel.InventoryErrorController().GetStockErrors().ForEach(e => Console.WriteLine($"{e.SKU};{e.Channel};{e.DBStock};{e.ChannelStock}")) },
            { "WholeStockComparer", jobArgs => new Services.MultiChannel.WholeStockComparer().GetCompleteStock().ForEach(s => Console.WriteLine($"{s.Channel};{s.Quantity}")) },
            { "PushSKUsToDB", jobArgs => Services.MultiChannel.Helper.PushSKUsToDB(Services.MultiChannel.Helper.GenerateAllPossibleSKUs(jobArgs[0])) },
            { "CreateEAN_MPN_ByModel", jobArgs => Services.MultiChannel.Helper.CreateEAN_MPN_ByModel(jobArgs[0]) },
            { "CreateEbayListings", jobArgs => Services.MultiChannel.Helper.CreateEbayListings(jobArgs[0]) },
            { "LinkAllBackMarketIds", jobArgs => Services.MultiChannel.Helper.LinkAllBackMarketIdsNew(jobArgs) },
            { "KauflandListings", jobArgs => new Services.MultiChannel.ListingCreator.KauflandListingCreator().CreateListingsForSpecificModel(jobArgs[0]) },
            { "KauflandAccessoryListings", jobArgs => new Services.MultiChannel.ListingCreator.KauflandListingCreator().CreateAllAccessories() },
            { "EbayBestsellerAdaptions", jobArgs => new Services.MultiChannel.ListingCreator.Accessoires.EbayBestsellerAdaptions().AdaptAllAccessoires() },
            { "EbayProductScraper", jobArgs => { var scraper = new Services.MultiChannel.EbayProductScraper(); scraper.ScrapeAndAssignProductData(string.Join(" ", jobArgs)); Console.WriteLine(scraper.Product == null ? "Kein Produkt bei eBay gefunden." : string.Join(";", new[] { scraper.Product.Title, scraper.Product.EAN }.Concat(scraper.ProductAttributes.Select(a => a.Identifier + "=" + a.Value)))); } },
            { "OrderSynchronizationJob", jobArgs => new Services.bg_workers.OrderSynchronizationJob().ExecuteSync() },
            { "OrderCancellationSyncJob", jobArgs => new global::OrderCancellationSyncJob().Execute() },
            { "ImportQontoTransactions", jobArgs => new Services.Rest.ImportQontoTransactions().ExecuteImport() },
            { "BankTransactionMatchingService", jobArgs => Console.WriteLine(new BankTransactionMatchingService().Execute(jobArgs.Length > 0 ? DateTime.Parse(jobArgs[0]) : (DateTime?)null)) },
            { "IxritorAutoTradeManager", jobArgs => new Services.Calculation.IxritorAutoTradeManager().ExecuteDailyJob() },
            { "BuyBackBudgetControlling", jobArgs => new Services.Cashflow.BuyBackBudgetControlling().Main() },
            { "PurchaseController", jobArgs => new Services.IxritorAutotrade.PurchaseController().TurnOffAllListings() },
            { "MonthlyReporting", jobArgs => new Services.Reporting.MonthlyReportingJob().Execute(jobArgs) },
            { "SalesReportService", jobArgs => new Services.bg_workers.Finance.SalesReportService(new DBManager()).GenerateReport(jobArgs.Length > 1 ? DateTime.Parse(jobArgs[0]) : DateTime.Today.AddDays(-1), jobArgs.Length > 1 ? DateTime.Parse(jobArgs[1]).AddDays(1).AddSeconds(-1) : DateTime.Today.AddSeconds(-1)) },
            { "HRStatistics", jobArgs => new Services.bg_workers.HRStatistics().Execute() },
            { "KPIHandling", jobArgs => new KPIHandling(jobArgs.Length > 0 ? jobArgs[0] : DateTime.Today.AddMonths(-1).ToString("MM.yyyy")).MainShit() },
            { "ResetBgWorkerStatus", jobArgs => Services.bg_workers.ResetBgWorkerStatus.ExecuteActionMethod() },
            { "BackMarketPriceFetching", jobArgs => new Services.bg_workers.BackMarketPriceFetching().Execute() },
            { "SalesPricesExcel", jobArgs => new ExcelHelper().ConvertToExcel(new SalesPrices().ExportSalesPrices().Select(v => new ExcelOutput { Model = v.Model, Storage = v.Storage.ToString(), Condition = v.Zustand.ToString(), Price = v.Preis.ToString(System.Globalization.CultureInfo.InvariantCulture), SKU = v.SKU }).ToList()) },
            { "SalesPriceWarehouse", jobArgs => new Services.Analytics.SalesPriceWarehouse().UpdateAllData() },
            { "SalesDataProfitability", jobArgs => new Services.Analytics.SalesDataProfitability(jobArgs.Length > 1 ? DateTime.Parse(jobArgs[0]) : DateTime.Today.AddMonths(-1), jobArgs.Length > 1 ? DateTime.Parse(jobArgs[1]) : DateTime.Today).Execute() },
            { "SourcingCalculation", jobArgs => new Services.bg_workers.SourcingCalculationService().Execute() },
            { "BuyBackListingExport", jobArgs => new Services.bg_worker.Finance.Sourcing.BuyBackListingExportService().SaveCurrentBuyBackListings() },
            { "BuyBackImportFile", jobArgs => new Services.Cashflow.GenerateImportFileForBuyBack().Main() },
            { "BuyBackPriceReview", jobArgs => { var review = new Services.bg_worker.Finance.Sourcing.BuyBackPriceReviewService(); review.ExportReviewResult(jobArgs[2], review.GenerateReview(jobArgs[0], jobArgs[1])); } },
            { "BuyBackOnlineSnapshot", jobArgs => new Services.bg_worker.Finance.Sourcing.BuyBackPriceReviewService().GenerateOnlineSnapshotFile(jobArgs[0]) },
            { "ListingsImportFile", jobArgs => new Services.SalesPriceFetching.ConverterExportFileToImportFile().ProcessEntries() },
            { "CommissionRefund", jobArgs => new Services.Rest.BMCommissionRefund.ExecuteScript(jobArgs[0]).Main() },
            { "SparePartSupplierList", jobArgs => new Services.Rest.GenerateSparePartSupplierList().Main() },
            { "ServicePricesImport", jobArgs => new Services.Rest.ServicePricesImporter(jobArgs[0], jobArgs[1], jobArgs[2]).Execute() },
            { "ReturnDataAnalytics", jobArgs => new Services.Analytics.ReturnDataAnalytics(DateTime.Parse(jobArgs[0]), DateTime.Parse(jobArgs[1])).Execute() },
            { "PayLaterBudgetInvoice", jobArgs => new Services.Rest.PayLaterInvoicingHandler().ExecuteBudgetInvoiceProcedure() },
            { "PayLaterFinalInvoice", jobArgs => new Services.Rest.PayLaterInvoicingHandler().ExecuteFinalInvoiceProcedure() },
            { "DeviceImport", jobArgs => { var importer = new Services.PayLaterMigration.DeviceImporter(); var device = importer.GetDeviceByRepairId(int.Parse(jobArgs[0])); DBManager db = new DBManager(); new TransactionService(db).AddTransaction(importer.GetTransactionById(device.TransactionId)); device.TransactionId = db.GetLastInsertedId("Transaction"); RepairService repairService = new RepairService(db); repairService.AddRepair(importer.GetRepairById(device.RepairId)); device.RepairId = repairService.GetLastRepairId(); new DeviceService(db).AddDevice(device); } },
            { "ShippingDocumentManager", jobArgs => new Services.Rest.ShippingDocumentManager().CreateDocuments() },
            { "OrderFulfillmentService", jobArgs => { var fulfillment = new Services.Rest.OrderFulfillmentService(); if (jobArgs.Length > 0) fulfillment.FulfillSingleOrder(jobArgs[0]); else fulfillment.UpdateOrdersToday(); } },
            { "SendReturnToCustomer", jobArgs => Console.WriteLine(Services.Rest.ReturnDocuments.SendRepairedReturn(int.Parse(jobArgs[0]), jobArgs[1], jobArgs[2])) },
            { "BuyBackAbgelehnt", jobArgs => Services.Rest.ReturnDocuments.StoreBuyBackCancelNote(int.Parse(jobArgs[0]), int.Parse(jobArgs[1])) },
            { "BMFormularNichtErhalten", jobArgs => new Services.Rest.PdfFiles.BMFormularBuyBackNotReceivedPackage().CreateDocument(jobArgs[0], jobArgs[1], jobArgs[2], jobArgs[3], jobArgs[4], jobArgs[5], jobArgs[6], jobArgs[7], bool.Parse(jobArgs[8]), bool.Parse(jobArgs[9]), bool.Parse(jobArgs[10]), bool.Parse(jobArgs[11])) },
            { "Etikett", jobArgs => Services.Printing.Labels.LabelJob.Print(jobArgs) },
        };

        /// <summary>
        /// Windows Forms needs a single-threaded COM apartment for its dialogs and clipboard; jobs
        /// run on this same thread.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Runs before the branch, so it applies to jobs and to the UI alike.
            Services.PdfFiles.PdfFontResolver.Register();
            // Also runs before the branch, because jobs need the System user and the master data
            // as much as the screens do.
            LoadUserFileManagement();

            // Needs both the flag and a name. For example, --job PushSKUsToDB X runs PushSKUsToDB
            // with jobArgs [X], while a lone --job or any other arguments start the UI.
            if (args.Length >= 2 && args[0] == "--job")
            {
                // The job's 0 or 1 becomes the process exit code, so a scheduler can tell failure
                // from success.
                return RunJob(args[1], args.Skip(2).ToArray());
            }

            // These two calls must come before the first form is created, which is why they follow
            // the job branch and precede SignInForm.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            using (SignInForm signIn = new SignInForm())
            {
                // Closing or cancelling the sign-in ends the program with code 0 without opening
                // the dashboard.
                if (signIn.ShowDialog() != DialogResult.OK)
                {
                    return 0;
                }
            }

            // A screen opens in place of the one it was opened from, which is hidden until it is
            // closed (NavBar.Open), so the program ends when no form is left visible.
            ApplicationContext context = new ApplicationContext();
            // Checked each time the message queue goes idle. The context has no main form, so
            // closing the dashboard alone does not end the loop while another screen is still
            // visible.
            Application.Idle += (sender, e) =>
            {
                if (!Application.OpenForms.Cast<Form>().Any(form => form.Visible))
                {
                    context.ExitThread();
                }
            };
            // Shown before Application.Run so that a visible form exists by the first Idle check;
            // otherwise the loop would exit at once.
            new UserDashboard().Show();
            Application.Run(context);
            return 0;
        }

        internal static int RunJob(string name, string[] jobArgs)
        {
            // Names are matched case-sensitively, because the dictionary uses the default string
            // comparer. An unknown name prints every known job and returns 1 without running
            // anything.
            if (!Jobs.TryGetValue(name, out var job))
            {
                Console.Error.WriteLine("Unbekannter Job: " + name + ". Jobs: " + string.Join(", ", Jobs.Keys));
                return 1;
            }

            try
            {
                // Runs the job on the calling thread and waits for it to finish. Jobs with several
                // steps depend on their order: DeviceImport inserts the booking first and puts its
                // new Id into the device, then does the same for the repair, and adds the device
                // last so its TransactionId and RepairId point at the new rows.
                job(jobArgs);
                return 0;
            }
            catch (Exception exc)
            {
                // Any exception, including a missing argument or an unparsable date, is written in
                // full with its stack trace to standard error and mapped to exit code 1; nothing
                // is rethrown.
                Console.Error.WriteLine(exc);
                return 1;
            }
        }

        /// <summary>
        /// Loads what UserFileManagement holds before a job or the sign-in: the user for automatic
        /// entries and the company's master data (record 1) with its address.
        /// </summary>
        internal static void LoadUserFileManagement()
        {
            // All three user fields start as System. In the job path nothing here replaces them,
            // so jobs run under that name.
            UserFileManagement.System = "System";
            UserFileManagement.CurrentUser = UserFileManagement.System;
            UserFileManagement.CurrentUserShort = UserFileManagement.System;
            // Set before the sign-in dialog is shown.
            UserFileManagement.StartWorkTime = DateTime.Now;

            DBManager dbManager = new DBManager();
            // The company's master data is always the record with Id 1.
            MasterData md = new MasterDataService(dbManager).GetMasterDataById(1);
            UserFileManagement.MasterData = md;
            // When record 1 is missing, MasterData is null and MasterDataAddress is not assigned,
            // so code that reads either must allow for that.
            if (md != null)
            {
                UserFileManagement.MasterDataAddress = new AddressService(dbManager).GetAddressById(md.AddressId);
            }
        }
    }
}
