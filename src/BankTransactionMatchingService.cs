/*
 * Fetches bank transactions through QontoAPIHandler from a start date and matches them against
 * stored transactions that are not yet price-post-processed. For each match it writes the absolute
 * bank amount and settlement time, marks the row processed, stores a generated Eigenbeleg PDF, and
 * logs a history event on the linked device's repair. All services share the one DBManager created
 * with the instance. Execute returns the number of matched rows.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.Qonto;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace EigenbelegToolAlpha
{
    public class BankTransactionMatchingService
    {
        private readonly TransactionService transactionService;
        private readonly RepairOrderHistoryService repairOrderHistoryService;
        private readonly DeviceService deviceService;
        private readonly EigenbelegService eigenbelegService;
        private readonly EigenbelegPdfDocument eigenbelegPdfDocument;

        /// <summary>
        /// Shared by every service built in the constructor, so all reads and writes in this class
        /// go through the same DBManager.
        /// </summary>
        private readonly DBManager dBManager = new DBManager();
        private readonly QontoAPIHandler qontoAPIHandler = new QontoAPIHandler(false);

        public BankTransactionMatchingService()
        {
            transactionService = new TransactionService(dBManager);
            repairOrderHistoryService = new RepairOrderHistoryService(dBManager);
            deviceService = new DeviceService(dBManager);
            eigenbelegService = new EigenbelegService(dBManager);
            eigenbelegPdfDocument = new EigenbelegPdfDocument();
        }

        public int Execute(DateTime? fromDate = null)
        {
            // With no argument the window starts at midnight seven days before today, because
            // DateTime.Today carries no time of day.
            DateTime d = (fromDate.HasValue ? fromDate.GetValueOrDefault() : DateTime.Today.AddDays(-7.0));
            List<QontoTransaction> allTransactions = qontoAPIHandler.GetAllTransactions(d);
            // A null or empty bank result returns 0 before any database query runs.
            if (allTransactions == null || allTransactions.Count == 0)
            {
                return 0;
            }
            // Both 0 and NULL count as open; once a match sets the flag to 1, later runs no longer
            // select the row.
            string sql = "SELECT * FROM `Transaction` WHERE `IsPricePostProcessed` = 0 OR `IsPricePostProcessed` IS NULL";
            DataTable dataTable = dBManager.GetDataTable(sql);
            int num = 0;
            foreach (DataRow row in dataTable.Rows)
            {
                string reference = row["Reference"].ToString();
                // Matches the first bank transaction whose reference contains the stored reference
                // as a substring; rows with an empty stored reference are not matched.
                QontoTransaction qontoTransaction = allTransactions.FirstOrDefault((QontoTransaction bt) => !string.IsNullOrEmpty(reference) && bt.Reference != null && bt.Reference.Contains(reference));
                if (qontoTransaction != null)
                {
                    // Math.Abs stores debits as positive numbers, and the invariant culture keeps
                    // a dot separator, so -12.5 is written as '12.5'.
                    string text = Math.Abs(qontoTransaction.Amount).ToString(CultureInfo.InvariantCulture);
                    string text2 = qontoTransaction.SettledAt.ToString("yyyy-MM-dd HH:mm:ss");
                    string sql2 = "UPDATE `Transaction` SET `IsPricePostProcessed` = 1, `Amount` = '" + text + "', `BankTransactionDate` = '" + text2 + "' " + $"WHERE `Id` = {row["Id"]}";
                    dBManager.ExecuteQuery(sql2);
                    // Runs after the UPDATE, so the transaction it reads back by id already has
                    // the bank amount and date that go into the PDF.
                    CreateAndAddEigenbeleg(row["Id"].ToString());
                    LogEvent(Convert.ToInt32(row["Id"]), qontoTransaction.SettledAt);
                    // Counts matched rows, not bank transactions. A bank transaction whose
                    // reference contains several stored references is counted once per matching
                    // row.
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Adds a BankingTransactionSynced entry to the repair of the device found for the
        /// transaction, timed at the bank settlement time and credited to the system user. If no
        /// device is found, nothing is logged.
        /// </summary>
        private void LogEvent(int transactionId, DateTime paidAt)
        {
            var device = deviceService.GetDeviceByTransactionId(transactionId);
            if (device == null)
            {
                return;
            }

            repairOrderHistoryService.CreateRepairOrderHistory(new Objects.RepairOrderHistory
            {
                Event = RepairStates.BankingTransactionSynced.Value,
                MadeByUser = UserFileManagement.System,
                Time = paidAt,
                RepairNumber = device.RepairId
            });
        }

        private void CreateAndAddEigenbeleg(string transactionId)
        {
            var transaction = transactionService.GetTransactionById(int.Parse(transactionId));
            if (transaction == null)
            {
                return;
            }

            // The file number is the last inserted id plus one, so after id 41 the new file is
            // named Eigenbeleg_42.pdf.
            int lastInsertedId = eigenbelegService.GetLastInsertedId() + 1;

            // The PDF is rendered from the transaction and stored as a Base64 string, not as a
            // file on disk.
            Objects.Eigenbeleg newEigenbeleg = new Objects.Eigenbeleg
            {
                FileName = $"Eigenbeleg_{lastInsertedId}.pdf",
                TransactionId = transaction.Id,
                Base64EncodedString = eigenbelegPdfDocument.CreateDocumentAndGetString(transaction)
            };

            eigenbelegService.AddEigenbeleg(newEigenbeleg);
        }
    }
}
