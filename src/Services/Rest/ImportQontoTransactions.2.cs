namespace EigenbelegToolAlpha.Services.Rest
{
    using System;
    using System.Linq;
    using EigenbelegToolAlpha.APIHandler;
    using EigenbelegToolAlpha.APIHandler.Qonto;
    using EigenbelegToolAlpha.Services.OnlyForObjects;

    /// <summary>
    /// Pulls transactions from the Qonto API and stores each one through QontoTransactionService,
    /// starting at the latest settlement time already stored.
    /// </summary>
    public class ImportQontoTransactions
    {
        private readonly QontoAPIHandler QontoAPIHandler = new QontoAPIHandler();
        private readonly DBManager DBManager = new DBManager();
        private readonly QontoTransactionService QontoTransactionService;

        public ImportQontoTransactions()
        {
            this.QontoTransactionService = new QontoTransactionService(this.DBManager);
        }

        /// <summary>
        /// Executes the import of Qonto transactions.
        /// </summary>
        public void ExecuteImport()
        {
            // The start is the newest stored SettledAt, so each run asks the API only for
            // transactions from that point on.
            DateTime StartDate = this.DetermineStartDate();
            var transactions = this.QontoAPIHandler.GetAllTransactions(StartDate);
            // The API returns the newest stored transaction again (settled at StartDate), so stored
            // ids are skipped.
            var storedIds = this.QontoTransactionService.GetAllQontoTransactions().Select(t => t.TransactionId).ToList();
            foreach(var transaction in transactions.Where(t => !storedIds.Contains(t.TransactionId)))
            {
                this.QontoTransactionService.AddQontoTransaction(transaction);
            }
        }

        /// <summary>
        /// Determines the start date for the import of Qonto transactions.
        /// </summary>
        /// <returns>The start date.</returns>
        private DateTime DetermineStartDate()
        {
            // Sorting by SettledAt descending and taking the first gives the most recently settled
            // stored transaction.
            var lastTransaction= this.QontoTransactionService.GetAllQontoTransactions()
            .OrderByDescending(t => t.SettledAt)
            .FirstOrDefault();


            // On the first run nothing is stored yet, so everything is fetched.
            return lastTransaction?.SettledAt ?? DateTime.MinValue;
        }
    }
}
