/*
 * Turns bank transactions into monthly cost entries for one category. MatchCondition picks the
 * transactions, each one is grouped under a mapped name or else its raw label, and each group's
 * summed amount becomes one CostEntry stamped with the given year, month and category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EigenbelegToolAlpha.APIHandler.Qonto;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Objects.Reporting.Costs;

namespace EigenbelegToolAlpha.Services.bg_workers
{
    public class BankCostCategory
    {
        public string Name { get; }
        public Func<QontoTransaction, bool> MatchCondition { get; }
        public string CostCategory { get; }
        public Dictionary<string, string> LabelMappings { get; }

        public BankCostCategory(string name, Func<QontoTransaction, bool> matchCondition, string costCategory, Dictionary<string, string> labelMappings)
        {
            Name = name;
            MatchCondition = matchCondition;
            CostCategory = costCategory;
            // A null mapping becomes an empty dictionary so that GroupBy never dereferences null;
            // with no mappings, each transaction is grouped by its own label.
            LabelMappings = labelMappings ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// Year and month only label the entries; this method filters no transaction by date.
        /// </summary>
        public List<CostEntry> GetCostEntries(List<QontoTransaction> transactions, int year, int month)
        {

            // Only the label is lowercased, so keys must be lowercase to match, and the first key
            // in enumeration order wins. If no key matches, the default pair's Value is null, so
            // the raw label is used. For example, with {"aws": "Cloud"}, "AWS EMEA" 10 and "aws" 5
            // give Cloud 15.
            var costEntries = transactions
                .Where(MatchCondition)
                .GroupBy(t => LabelMappings.FirstOrDefault(kvp => t.Label.ToLower().Contains(kvp.Key)).Value ?? t.Label)
                .Select(g => new { Name = g.Key, Amount = g.Sum(t => t.Amount) })
                .ToList();

            var entries = new List<CostEntry>();
            foreach (var entry in costEntries)
            {
                entries.Add(new CostEntry()
                {
                    Year = year,
                    Month = month,
                    Name = entry.Name,
                    Amount = entry.Amount,
                    Category = CostCategory
                });
            }
            return entries;

        }
    }
}
