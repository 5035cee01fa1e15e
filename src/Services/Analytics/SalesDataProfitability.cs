/*
 * Loads sales records for a date range, condenses them into per-model counts, profit totals and
 * averages, and uploads two ranked tables to Google Sheets. Execute drives the whole flow. It
 * fetches the records, groups them by model, then builds and uploads one table ranked by average
 * profit and one ranked by average margin. Both tables come from the same analysis list.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EigenbelegToolAlpha.Services.Analytics
{
    public class ProfitabilityAnalysis
    {
        public string Model { get; set; }
        public int TotalSales { get; set; }
        public double TotalProfit { get; set; }
        public double AverageProfit { get; set; }
        public double AverageMargin { get; set; }
    }
    public class SalesDataProfitability
    {
        /// <summary>
        /// Built once from the constructor's dates, so every Execute call on this instance reads
        /// the same range.
        /// </summary>
        private SalesDataAnalyticsXSL _salesDataAnlaytics;

        GoogleAPIHandler GoogleAPIHandler = new GoogleAPIHandler();

        public SalesDataProfitability(DateTime startDate, DateTime endDate)
        {
            _salesDataAnlaytics = new SalesDataAnalyticsXSL(startDate, endDate);
        }
        public void Execute()
        {
            var data = _salesDataAnlaytics.GetData();

            var analysisResults = AnalyzeForEachModel(data);
            // The uploads run one after the other. Each passes its table, the target name and the
            // tab "Tabellenblatt1" to GoogleAPIHandler.
            UploadToGoogleSheet(CreateProfitDataTable(analysisResults), "PostProfitabilityAbsoluteProfit");
            UploadToGoogleSheet(CreateMarginDataTable(analysisResults), "PostProfitabilityMargin");
        }

        /// <summary>
        /// Empty input yields no groups and an empty list, so Average is never called on an empty
        /// group. Margin averages become percentages: margins 0.25 and 0.35 give 0.30, then 30.
        /// Profit and margin figures are rounded to two decimals.
        /// </summary>
        private List<ProfitabilityAnalysis> AnalyzeForEachModel(List<SalesDataAnalyticsXSL.SalesDataSet> salesData)
        {
            return salesData
                .GroupBy(s => s.Model)
                .Select(g => new ProfitabilityAnalysis
                {
                    Model = g.Key,
                    TotalSales = g.Count(),
                    TotalProfit = Math.Round(g.Sum(s => s.Profit), 2),
                    AverageProfit = Math.Round(g.Average(s => s.Profit), 2),
                    AverageMargin = Math.Round(g.Average(s => s.Margin) * 100, 2)
                })
                .OrderBy(a => a.Model)
                .ToList();
        }

        private void UploadToGoogleSheet(DataTable data, string sheetName)
        {
            GoogleAPIHandler.ReplaceGoogleSheetWithDataTable(sheetName, "Tabellenblatt1", data);
        }

        public DataTable CreateProfitDataTable(List<ProfitabilityAnalysis> analysisData)
        {
            DataTable dataTable = new DataTable();

            // Spalten hinzufügen
            dataTable.Columns.Add("Model", typeof(string));
            dataTable.Columns.Add("AverageProfit", typeof(double));
            // TotalSales is an int, so the DataTable stores its string form in this column.
            dataTable.Columns.Add("Verkaufte Stückzahl", typeof(string));

            // Daten sortieren und zur DataTable hinzufügen
            foreach (var group in analysisData.OrderByDescending(a => a.AverageProfit).ToList())
            {
                // OrderByDescending is stable, so models with equal average profit keep the
                // alphabetical order set in AnalyzeForEachModel.
                dataTable.Rows.Add(group.Model, group.AverageProfit, group.TotalSales);
            }

            return dataTable;
        }
        public DataTable CreateMarginDataTable(List<ProfitabilityAnalysis> analysisData)
        {
            DataTable dataTable = new DataTable();

            // Spalten hinzufügen
            dataTable.Columns.Add("Model", typeof(string));
            // Holds the percentage value from AnalyzeForEachModel, for example 30 for a 0.30
            // average margin.
            dataTable.Columns.Add("Margin", typeof(double));
            dataTable.Columns.Add("Verkaufte Stückzahl", typeof(string));

            // Daten sortieren und zur DataTable hinzufügen
            foreach (var group in analysisData.OrderByDescending(a => a.AverageMargin).ToList())
            {
                // Equal margins keep the alphabetical model order, as in the profit table.
                dataTable.Rows.Add(group.Model, group.AverageMargin, group.TotalSales);
            }

            return dataTable;
        }
    }

    public class GroupedData
    {
        public DateTime Date { get; set; }
        public decimal? FunctionalFlawlessPrice { get; set; }
        public decimal? FunctionalGoodPrice { get; set; }
        public decimal? FunctionalUsedPrice { get; set; }
    }
}
