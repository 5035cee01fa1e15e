/*
 * Represents one cost category: a predicate selects matching transactions, which are grouped by a
 * display name derived from their label and summed into one cost entry per group.
 */
using EigenbelegToolAlpha.APIHandler.Qonto;
using EigenbelegToolAlpha.Objects.Reporting.Costs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EigenbelegToolAlpha.Services.bg_workers
{ 
    public class BankCostCategory
    {
        public string Name { get; }
        public Func<QontoTransaction, bool> MatchCondition { get; }
        public string CostCategory { get; }
        public Dictionary<string, string> LabelMappings { get; }

        public BankCostCategory(
        string name,
        Func<QontoTransaction, bool> matchCondition,
        string costCategory,
        Dictionary<string, string> labelMappings)
        {
            Name = name;
            MatchCondition = matchCondition;
            CostCategory = costCategory;
            // A null map becomes empty, so every match is then grouped under its own raw label.
            LabelMappings = labelMappings ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// Example: labels "IONOS SE" and "ionos cloud" both contain the key ionos once lowercased,
        /// so they form one group named Ionos whose amount is their sum; a label matching no key
        /// keeps its own text as the group name.
        /// </summary>
        public List<CostEntry> GetCostEntries(List<QontoTransaction> transactions, int year, int month)
        {
            var grouped = transactions
           .Where(MatchCondition)
           .ToList()
           .GroupBy(t => LabelMappings.FirstOrDefault(kvp => t.Label.ToLower().Contains(kvp.Key)).Value ?? t.Label)
           .Select(g => new { Name = g.Key, Amount = g.Sum(t => t.Amount) })
           .ToList();

            var costEntries = new List<CostEntry>();
            foreach (var group in grouped)
            {
                costEntries.Add(new CostEntry
                {
                    Year = year,
                    Month = month,
                    Name = group.Name,
                    Amount = group.Amount,
                    Category = CostCategory,
                });
            }

            return costEntries;
        }
    }
}
