/*
 * Builds a sales report for a date range. It fetches orderlines, turns them into performance
 * records with ReportingProcessor, and maps each record that has both a device and an order into a
 * SalesReportEntry. Each entry is saved through SalesReportEntryService and also collected into
 * the returned list. Nothing here checks for rows already stored, so each call writes its entries
 * again.
 */
using EigenbelegToolAlpha.Services.ModelServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EigenbelegToolAlpha.Services.bg_workers.Finance
{
    // Model
    public class SalesReportEntry
    {
        public DateTime Verkaufsdatum { get; set; }
        public string ExterneBestellnummer { get; set; }
        public string Marke { get; set; }
        public string Produkt { get; set; }
        public int Speicher { get; set; }
        public string Zustand { get; set; }
        public string Verkaufskanal { get; set; }
        public decimal EK { get; set; }
        public decimal EKVar { get; set; }
        public decimal EKGesamt { get; set; }
        public decimal VK { get; set; }
        public decimal VariableKosten { get; set; }
        public decimal DeckungsbeitragI { get; set; }
        public decimal DBMarge { get; set; }
    }

    // Service
    public class SalesReportService
    {
        private readonly ReportingProcessor _reportingProcessor;
        private readonly OrderlineService _orderlineService;
        private readonly SalesReportEntryService _salesReportEntryService;

        public SalesReportService(DBManager dbManager)
        {
            _reportingProcessor = new ReportingProcessor();
            _orderlineService = new OrderlineService(dbManager);
            _salesReportEntryService = new SalesReportEntryService(dbManager);
        }

        public List<SalesReportEntry> GenerateReport(DateTime from, DateTime to)
        {
            var orderlines = _orderlineService.OnlyReportingGetOrderlinesByDateRange(from, to);
            var performances = _reportingProcessor.GetOrderlinePerformances(orderlines);

            var report = new List<SalesReportEntry>();

            foreach (var item in performances)
            {
                // Records that lack a device or an order are skipped, so they are neither stored
                // nor returned.
                if (item.Device != null && item.Order != null)
                {
                    // Tax is the first cost item with identifier "Steuern". If there is none, the
                    // tax is 0.
                    double taxFee = item.CostsDetailsList.FirstOrDefault(c => c.Identifier == "Steuern")?.Amount ?? 0d;
                    // Tax moves out of variable costs and into the contribution margin. For
                    // example, costs of 30 including 10 tax give VariableKosten 20, and a profit
                    // of 50 gives DeckungsbeitragI 60.
                    double realCosts = item.CostsTotal - taxFee;
                    double realProfit = item.Profit + taxFee;

                    // Each double is cast to decimal and rounded to two places. This cast throws
                    // OverflowException for NaN or out-of-range values. Math.Round on decimal
                    // rounds halves to even, so 2.345 becomes 2.34.
                    var entry = new SalesReportEntry
                    {
                        Verkaufsdatum = item.OrderDate,
                        ExterneBestellnummer = item.Order.OrderId,
                        Marke = item.Device.Brand,
                        Produkt = item.Device.Model,
                        Speicher = item.Device.Storage,
                        Zustand = item.Device.Condition,
                        Verkaufskanal = item.Order.SalesChannel.ToString(),

                        EK = Math.Round((decimal)item.PurchasePrice, 2),
                        EKVar = Math.Round((decimal)item.PurchasePriceFees, 2),
                        EKGesamt = Math.Round((decimal)item.PurchasePriceWithFees, 2),
                        VK = Math.Round((decimal)item.SalesPrice, 2),
                        VariableKosten = Math.Round((decimal)realCosts, 2),
                        DeckungsbeitragI = Math.Round((decimal)realProfit, 2),
                        DBMarge = Math.Round((decimal)item.Marge, 2)
                    };

                    // The entry is saved before it is added to the list. If a later save throws,
                    // the entries saved before it stay stored, but no report is returned.
                    _salesReportEntryService.CreateSalesReportEntry(entry);
                    report.Add(entry);
                }
            }

            return report;
        }

    }
}
