/*
 * Turns stored bank transactions into monthly cost entries by matching them against a fixed list
 * of cost categories. The constructor loads every transaction once and builds the category list.
 * Each public call then filters that snapshot to the reporting context's date range and passes it
 * to one category or to all of them. Each category groups its matches under display names and sums
 * the amounts. Transactions added to the database after construction are not seen by an existing
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EigenbelegToolAlpha.APIHandler.Qonto;
using EigenbelegToolAlpha.ConstsAndEnums.Reporting;
using EigenbelegToolAlpha.Objects.Reporting.Costs;
using EigenbelegToolAlpha.Services.Analytics.Reporting;
using EigenbelegToolAlpha.Services.OnlyForObjects;

namespace EigenbelegToolAlpha.Services.bg_workers
{
    public class BankCostCategorizer
    {
        /// <summary>
        /// Snapshot of all transactions read in the constructor; every report works on this list,
        /// not on fresh database reads.
        /// </summary>
        private List<QontoTransaction> _allTransactions;
        private QontoTransactionService _qontoTransactionService;
        private DBManager _dbManager;

        /// <summary>
        /// The initializer value is replaced in the constructor, so the list always holds the
        /// categories built by InitializeCategories.
        /// </summary>
        private List<BankCostCategory> _categories = new List<BankCostCategory>();

        public BankCostCategorizer()
        {
            _dbManager = new DBManager();
            _qontoTransactionService = new QontoTransactionService(_dbManager);
            // Transactions and categories are both set here, before either public method can be
            // called, so neither method needs to check them for null.
            _allTransactions = _qontoTransactionService.GetAllQontoTransactions();
            _categories = InitializeCategories();
        }

        /// <summary>
        /// Builds the categories in the order they are reported. Each entry pairs a name used for
        /// lookup, a predicate on a transaction, a cost category constant and a map from label
        /// fragments to display names. Map keys must be lowercase because the label is lowercased
        /// before it is compared with them.
        /// </summary>
        private List<BankCostCategory> InitializeCategories()
        {
            var categories = new List<BankCostCategory>();

            // Staff matches compare whole labels or fragments in their original case. Unlike the
            // other categories, they also require the debit side. Both fragment keys map to the
            // same display name, so their amounts are summed into one entry.
            categories.Add(new BankCostCategory(
                "Staff Payments",
                t => (t.Label == "Jan Muster" ||
                     t.Label == "Tom Beispiel" ||
                     t.Label == "Eva Probe" ||
                     t.Label == "Paul Vorlage" ||
                     t.Label == "Finn Exempel" ||
                     t.Label.Contains("Knappschaft") ||
                     t.Label.Contains("mhplus") ||
                     t.Label == "Karl Modell Neu" ||
                     t.Label == "Leo Exempel") && t.Side == "debit",
                ConstsAndEnums.Reporting.CostCategories.staff,
                new Dictionary<string, string> {
                { "jan muster", "Jan Muster" },
                { "tom beispiel", "Tom Beispiel" },
                { "eva probe", "Eva Probe" },
                { "paul vorlage", "Paul Vorlage" },
                { "finn exempel", "Finn Exempel" },
                { "knappschaft", "Lohn Nebenkosten" },
                { "mhplus", "Lohn Nebenkosten" },
                { "karl modell neu", "Karl Modell (GF)" },
                { "leo exempel", "Leo Exempel (GF)" }
                }
            ));

            // Matches only when the whole lowercased label equals the key, not when it merely
            // contains it.
            categories.Add(new BankCostCategory(
                "Rent Payments",
                t => t.Label.ToLower() == "deutsche industriebau group",
                ConstsAndEnums.Reporting.CostCategories.rent,
                new Dictionary<string, string> {
                { "deutsche industriebau group", "Musterstraße Hauptbüro" }
                }
            ));

            categories.Add(new BankCostCategory(
                "Broadcast Payments",
                t => t.Label.ToLower().Contains("rundfunk"),
                ConstsAndEnums.Reporting.CostCategories.rent,
                new Dictionary<string, string> {
                { "rundfunk", "Rundfunkbeitrag" }
                }
            ));

            // A match needs both the label fragment and a reference containing the given word; the
            // reference is null-checked first, so a missing reference simply fails the match.
            categories.Add(new BankCostCategory(
            "Consumption Payments",
            t => t.Label.ToLower().Contains("t.n.v. mobile today b. v.") && t.Reference != null && t.Reference.ToLower().Contains("kabel"),
            ConstsAndEnums.Reporting.CostCategories.consumptionGoods,
            new Dictionary<string, string> {
                { "kabel", "Kabel" },
                }
            ));

            // The null guard on the label covers every branch. Two labels must match in full: one
            // compared lowercased, and one compared case-sensitively that only counts when its
            // reference contains business. The rest match by lowercase fragment.
            categories.Add(new BankCostCategory(
                 "Digital Tools Payments",
                 t =>
                 (t.Label != null &&
                  ((t.Label.ToLower().Contains("neva systems") ||
                   t.Label.ToLower() == "satellite" ||
                   t.Label.ToLower().Contains("ionos") ||
                   t.Label.ToLower().Contains("it-recht-kanzlei")) ||
                  (t.Label == "Qonto" && t.Reference != null && t.Reference.ToLower().Contains("business")) ||
                  (t.Label.ToLower().Contains("billbee.io") ||
                   t.Label.ToLower().Contains("bitwarden") ||
                   t.Label.ToLower().Contains("haufe service center gmbh") ||
                   t.Label.ToLower().Contains("prezi") ||
                   t.Label.ToLower().Contains("typeform") ||
                   t.Label.ToLower().Contains("ring") ||
                   t.Label.ToLower().Contains("chatgpt") ||
                   t.Label.ToLower().Contains("zapier") ||
                   t.Label.ToLower().Contains("ifreeicloud"))))
                 ,
                 ConstsAndEnums.Reporting.CostCategories.digitalTools,
                 new Dictionary<string, string> {
                        { "neva systems", "NSYS" },
                        { "satellite", "Satellite" },
                        { "ionos", "Ionos" },
                        { "it-recht-kanzlei", "IT-Recht-Kanzlei" },
                        { "qonto", "Qonto" },
                        { "billbee.io", "BillBee" },
                        { "bitwarden", "Bitwarden" },
                        { "haufe service center gmbh", "Lexoffice" },
                        { "prezi", "Prezi" },
                        { "typeform", "Typeform" },
                        { "ring", "Ring" },
                        { "chatgpt", "Chat GPT" },
                        { "zapier", "Zapier" },
                        { "ifreeicloud", "iFreeiCloud" }
                 }
             ));


            // Two different fragments map to the same display name, so payments to either are
            // summed into one entry.
            categories.Add(new BankCostCategory(
                "Rest Payments",
                t => t.Label != null && (t.Label.ToLower().Contains("1+1 telecom gmbh") ||
                t.Label.ToLower().Contains("deutsche post") ||
                t.Label.ToLower().Contains("rechtsanwaltsgesellschaft") ||
                t.Label.ToLower().Contains("stbvs")),
                ConstsAndEnums.Reporting.CostCategories.rest,
                new Dictionary<string, string> {
                { "1+1 telecom gmbh", "Internet" },
                { "deutsche post", "Versandkosten" },
                { "rechtsanwaltsgesellschaft", "Steuerberatung" },
                { "stbvs", "Steuerberatung" }
                }
            ));

            return categories;
        }
        /// <summary>
        /// Both bounds are inclusive, so a transaction settled exactly at EndDate is kept; how far
        /// that reaches depends on the time part of EndDate.
        /// </summary>
        private List<QontoTransaction> ApplyDateFilters(List<QontoTransaction> transactions, ReportingContext context)
        {
            return transactions
                .Where(t => t.SettledAt >= context.StartDate && t.SettledAt <= context.EndDate)
                .ToList();
        }

        /// <summary>
        /// Looks up the category by its exact, case-sensitive name, such as "Rent Payments"; an
        /// unknown name returns an empty list rather than throwing.
        /// </summary>
        public List<CostEntry> GetCostEntriesForCategory(string categoryName, ReportingContext context)
        {
            var category = _categories.FirstOrDefault(c => c.Name == categoryName);
            if (category == null)
            {
                return new List<CostEntry>();
            }

            var filteredTransactions = ApplyDateFilters(_allTransactions, context);
            // Year and Month are copied from the context onto every entry; they are not taken from
            // the transactions' settlement dates.
            return category.GetCostEntries(filteredTransactions, context.Year, context.Month);
        }

        /// <summary>
        /// Concatenates the entries of every category in list order. Categories do not exclude each
        /// other, so a transaction whose label satisfies two predicates is counted in both.
        /// </summary>
        public List<CostEntry> GetMonthlyCostEntries(ReportingContext context)
        {
            var filteredTransactions = ApplyDateFilters(_allTransactions, context);
            var allCostEntries = new List<CostEntry>();

            foreach (var category in _categories)
            {
                var entries = category.GetCostEntries(filteredTransactions, context.Year, context.Month);
                allCostEntries.AddRange(entries);
            }

            return allCostEntries;
        }


    }
}
