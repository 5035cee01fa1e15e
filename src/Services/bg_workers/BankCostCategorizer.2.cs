/*
 * Sorts bank transactions into cost categories by matching their label or reference text, and
 * totals the amounts. The constructor runs an import and then loads every transaction once into a
 * cached list. Two totals read that cached snapshot. Each category getter instead reloads the full
 * list from the service, applies the same optional date filters, and then applies its own text
 * match. GetMonthlyCosts concatenates seven category lists and sums their amounts, so every new
 * instance pays for an import and a full read first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EigenbelegToolAlpha.APIHandler.Pipedrive;
using EigenbelegToolAlpha.APIHandler.Qonto;
using EigenbelegToolAlpha.Services.Utils;
using EigenbelegToolAlpha.Services.Rest;
using EigenbelegToolAlpha.Services.OnlyForObjects;
namespace EigenbelegToolAlpha.Services.bg_workers
{
    public class BankCostCategorizer
    {
        /// <summary>
        /// Snapshot taken once in the constructor. Only GetLatestPayoutsAmount and
        /// GetSparePartCosts read it, so those two do not see rows added after construction, while
        /// the list getters do.
        /// </summary>
        private List<QontoTransaction> _allTransactions;
        private ImportQontoTransactions _importQontoTransactions;
        private QontoTransactionService _qontoTransactionService;
        private DBManager _dbManager;
        /// <summary>
        /// Fixed cutoff for GetSparePartCosts. Debits settled before it are ignored regardless of
        /// any date filter.
        /// </summary>
        private DateTime _startDateSpareParts;
        public BankCostCategorizer()
        {
            _startDateSpareParts = new DateTime(2024, 11, 21);
            _dbManager = new DBManager();
            _importQontoTransactions = new ImportQontoTransactions();
            _qontoTransactionService = new QontoTransactionService(_dbManager);
            // The import runs before the read on the next line, and both run on every
            // construction.
            _importQontoTransactions.ExecuteImport();
            _allTransactions = _qontoTransactionService.GetAllQontoTransactions();
        }

        public double GetLatestPayoutsAmount()
        {
            // Take(1) before Sum keeps only the newest match, or yields 0 when nothing matches.
            // For example, qualifying credits of 1500 and 2000 on two dates give just the later
            // one's amount. The 1000 threshold leaves smaller transactions with this label out.
            var amount = _allTransactions.Where(t => t.Label.ToLower().Contains("paypal") && t.Amount >= 1000).OrderByDescending(t => t.SettledAt).Take(1).ToList().Sum(t => t.Amount);
            // Same newest-one pattern, but any credit-side amount qualifies here. The method
            // returns the sum of the two latest amounts, each possibly 0.
            var amount2 = _allTransactions.Where(t => t.Label.ToLower().Contains("ebay") && t.Side == "credit").OrderByDescending(t => t.SettledAt).Take(1).ToList().Sum(t => t.Amount);
            return amount + amount2;
        }

        public List<QontoTransaction> GetConsumptionTransactions(DateTime? startDate = null, DateTime? endDate = null, int? daysFilter = null)
        {
            // Reloads from the service rather than using the cached list, so results reflect the
            // current stored data.
            var transactions = _qontoTransactionService.GetAllQontoTransactions();

            // Both bounds are inclusive.
            if (startDate.HasValue)
                transactions = transactions.Where(t => t.SettledAt >= startDate.Value).ToList();

            if (endDate.HasValue)
                transactions = transactions.Where(t => t.SettledAt <= endDate.Value).ToList();

            // Counts back from the current clock. With daysFilter 30, only transactions settled on
            // or after now minus 30 days stay. When it is combined with startDate, both conditions
            // must hold, so the later bound wins.
            if (daysFilter.HasValue)
                transactions = transactions.Where(t => t.SettledAt >= DateTime.Now.AddDays(-daysFilter.Value)).ToList();

            // Both the lowercased label and the lowercased reference must contain their texts. A
            // transaction to that payee without the second text in its reference is excluded.
            var stocksTransactions = transactions.Where(t =>
                  t.Label.ToLower().Contains("t.n.v. mobile today b. v.") && t.Reference.ToLower().Contains("kabel")
            ).ToList();
            return stocksTransactions;
        }

        public List<QontoTransaction> GetTaxPayments(DateTime? startDate = null, DateTime? endDate = null, int? daysFilter = null)
        {
            var transactions = _qontoTransactionService.GetAllQontoTransactions();

            if (startDate.HasValue)
                transactions = transactions.Where(t => t.SettledAt >= startDate.Value).ToList();

            if (endDate.HasValue)
                transactions = transactions.Where(t => t.SettledAt <= endDate.Value).ToList();

            if (daysFilter.HasValue)
                transactions = transactions.Where(t => t.SettledAt >= DateTime.Now.AddDays(-daysFilter.Value)).ToList();

            // The reference is null-checked before matching, and this match is case-sensitive,
            // unlike the lowercased matches elsewhere.
            var taxPayments = transactions.Where(t =>
                t.Reference != null && t.Reference.Contains("Umsatzsteuer")
            ).ToList();
            return taxPayments;
        }

        public List<QontoTransaction> GetRentPayments(DateTime? startDate = null, DateTime? endDate = null, int? daysFilter = null)
        {
            var transactions = _qontoTransactionService.GetAllQontoTransactions();

            if (startDate.HasValue)
                transactions = transactions.Where(t => t.SettledAt >= startDate.Value).ToList();

            if (endDate.HasValue)
                transactions = transactions.Where(t => t.SettledAt <= endDate.Value).ToList();

            if (daysFilter.HasValue)
                transactions = transactions.Where(t => t.SettledAt >= DateTime.Now.AddDays(-daysFilter.Value)).ToList();

            // Exact, case-sensitive equality. Any variation in the label text excludes the row.
            var rentPayments = transactions.Where(t =>
                  t.Label == "Deutsche Industriebau Group"
            ).ToList();
            return rentPayments;
        }

        public List<QontoTransaction> GetBroadcastPayments(DateTime? startDate = null, DateTime? endDate = null, int? daysFilter = null)
        {
            var transactions = _qontoTransactionService.GetAllQontoTransactions();

            if (startDate.HasValue)
                transactions = transactions.Where(t => t.SettledAt >= startDate.Value).ToList();

            if (endDate.HasValue)
                transactions = transactions.Where(t => t.SettledAt <= endDate.Value).ToList();

            if (daysFilter.HasValue)
                transactions = transactions.Where(t => t.SettledAt >= DateTime.Now.AddDays(-daysFilter.Value)).ToList();

            // A lowercased substring match, so any label containing this text counts, whatever its
            // casing.
            var broadcastPayments = transactions.Where(t =>
                  t.Label.ToLower().Contains("rundfunk")
            ).ToList();
            return broadcastPayments;
        }

        public List<QontoTransaction> GetDigitalToolsPayments(DateTime? startDate = null, DateTime? endDate = null, int? daysFilter = null)
        {
            var transactions = _qontoTransactionService.GetAllQontoTransactions();

            if (startDate.HasValue)
                transactions = transactions.Where(t => t.SettledAt >= startDate.Value).ToList();

            if (endDate.HasValue)
                transactions = transactions.Where(t => t.SettledAt <= endDate.Value).ToList();

            if (daysFilter.HasValue)
                transactions = transactions.Where(t => t.SettledAt >= DateTime.Now.AddDays(-daysFilter.Value)).ToList();

            // Mixes exact case-sensitive equality with lowercased substring checks. Substring
            // entries match any label that contains those letters anywhere, not only whole words.
            // Side is not checked here, so credits with these labels are included too.
            var digitalToolsPayments = transactions.Where(t =>
                  t.Label == "Haufe Service Center GmbH" || t.Label.ToLower() == "satellite" || t.Label.ToLower().Contains("ionos") || t.Label == "IT-Recht-Kanzlei" ||
                  t.Label == "Qonto" || t.Label == "BILLBEE.IO" || t.Label == "Bitwarden" || t.Label.ToLower().Contains("neva systems") || t.Label.ToLower().Contains("ring") ||
                   t.Label.ToLower().Contains("prezi") || t.Label.ToLower().Contains("typeform") || t.Label.ToLower().Contains("chatgpt") || t.Label.ToLower().Contains("zapier") || t.Label.ToLower().Contains("ifreeicloud")
            ).ToList();
            return digitalToolsPayments;
        }

        /// <summary>
        /// Uses the cached snapshot and has no date parameters. It sums debit amounts from the
        /// listed suppliers settled on or after the cutoff field.
        /// </summary>
        public double GetSparePartCosts()
        {
            //stocks payments
            var stockPayments = _allTransactions.Where(t =>
                  (t.Label == "t.n.v. Mobile Today B. V." || t.Label == "otara GmbH" || t.Label.ToLower().Contains("mps"))
                 && t.Side == "debit" && t.SettledAt >= _startDateSpareParts).ToList();
            // Returns 0 when nothing matches.
            return stockPayments.Sum(t => t.Amount);
        }

        public List<QontoTransaction> GetRestPayments(DateTime? startDate = null, DateTime? endDate = null, int? daysFilter = null)
        {
            var transactions = _qontoTransactionService.GetAllQontoTransactions();

            if (startDate.HasValue)
                transactions = transactions.Where(t => t.SettledAt >= startDate.Value).ToList();

            if (endDate.HasValue)
                transactions = transactions.Where(t => t.SettledAt <= endDate.Value).ToList();

            if (daysFilter.HasValue)
                transactions = transactions.Where(t => t.SettledAt >= DateTime.Now.AddDays(-daysFilter.Value)).ToList();

            // Combines one exact label with three lowercased substring matches. Side is not
            // checked.
            var restPayments = transactions.Where(t =>
                  t.Label == "1+1 Telecom GmbH" || t.Label.ToLower().Contains("deutsche post") || t.Label.ToLower().Contains("rechtsanwaltsgesellschaft") || t.Label.ToLower().Contains("stbvs")
            ).ToList();
            return restPayments;
        }

        public List<QontoTransaction> GetStaffPayments(DateTime? startDate = null, DateTime? endDate = null, int? daysFilter = null)
        {
            var transactions = _qontoTransactionService.GetAllQontoTransactions();

            if (startDate.HasValue)
                transactions = transactions.Where(t => t.SettledAt >= startDate.Value).ToList();

            if (endDate.HasValue)
                transactions = transactions.Where(t => t.SettledAt <= endDate.Value).ToList();

            if (daysFilter.HasValue)
                transactions = transactions.Where(t => t.SettledAt >= DateTime.Now.AddDays(-daysFilter.Value)).ToList();

            // Matches a fixed set of exact payee names plus two substrings. These substring checks
            // are case-sensitive because the label is not lowercased. Only debits count, so
            // incoming transfers from the same names are left out.
            var staffPayments = transactions.Where(t =>
                  (t.Label == "Anna Beispiel" || t.Label == "Bernd Muster" || t.Label == "Clara Probe" || t.Label.Contains("Knappschaft") || t.Label.Contains("mhplus") ||
                  t.Label == "Dirk Exempel" || t.Label == "Emil Platzhalter") &&
                  t.Side == "debit"
            ).ToList();
            return staffPayments;
        }

        /// <summary>
        /// daysFilter comes first here, but last in the getters. Named arguments avoid mixing up
        /// the positions.
        /// </summary>
        public double GetMonthlyCosts(int? daysFilter = null, DateTime? startDate = null, DateTime? endDate = null)
        {
            List<QontoTransaction> filteredTransactions = new List<QontoTransaction>();

            // Each getter reloads and filters independently, so one call reads all transactions
            // seven times.
            filteredTransactions.AddRange(GetStaffPayments(startDate, endDate, daysFilter));
            filteredTransactions.AddRange(GetDigitalToolsPayments(startDate, endDate, daysFilter));
            filteredTransactions.AddRange(GetRentPayments(startDate, endDate, daysFilter));
            filteredTransactions.AddRange(GetBroadcastPayments(startDate, endDate, daysFilter));
            filteredTransactions.AddRange(GetTaxPayments(startDate, endDate, daysFilter));
            filteredTransactions.AddRange(GetConsumptionTransactions(startDate, endDate, daysFilter));
            filteredTransactions.AddRange(GetRestPayments(startDate, endDate, daysFilter));

            // Lists are concatenated without removing duplicates. A transaction matched by two
            // categories is summed twice, and an empty result gives 0.
            return filteredTransactions.Sum(t => t.Amount);
        }

    }
}
