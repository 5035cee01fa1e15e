/*
 * Builds one financial report row per sold order line in a date range and stores each row.
 * GenerateReport loads the order lines, lets ReportingProcessor turn them into performances and
 * writes the counts and skip counters into a diagnostic log. If the two counts differ by 20 or
 * more, it aborts with an empty result. Otherwise each usable performance is enriched from
 * transactions, customer addresses, buy-back orders, spare parts and time tracking, then persisted
 * and returned. SendReportEmail runs in both the aborted and the completed case. It reads the same
 * _errorList, so it has to run after the log is fully built.
 */
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.Mail;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.Models.Calculation;
using EigenbelegToolAlpha.ConstsAndEnums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EigenbelegToolAlpha.Services.bg_workers.Finance
{
    /// <summary>
    /// One report row, filled by GenerateReport from a single performance. Money values are rounded
    /// to two decimals, and the two percentage fields are the performance's Marge multiplied by
    /// 100.
    /// </summary>
    public class SalesReportEntry
    {
        public DateTime SaleDate { get; set; }
        public string SalesChannel { get; set; }
        public string ExternalOrderNumber { get; set; }      // Order.OrderId
        public string? SalesMarket { get; set; }              // Customer-Adresse Land (KGST)
        public string Brand { get; set; }
        public string Product { get; set; }                   // Model
        public int Storage { get; set; }
        public string? SalesCondition { get; set; }           // Condition (A/B/C/Damaged)
        public decimal SalesPrice { get; set; }
        public int RepairId { get; set; }

        /// <summary>
        /// Copied from the performance's PurchasePrice, PurchasePriceFees and PurchasePriceWithFees
        /// respectively, each rounded to two decimals.
        /// </summary>
        public decimal PurchasePrice { get; set; }            // Ankaufspreis ohne Steuer
        public decimal PurchasePriceVariable { get; set; }    // Steuer
        public decimal PurchasePriceTotal { get; set; }       // Inkl Steuer
        public string? SourcingChannel { get; set; }          // Transaction.SourcingChannel (Kanal des Lieferanten)
        public string? SourcingExternalOrderId { get; set; }  // BuyBackOrderOwnSystem.OrderId
        public string? SourcingGrade { get; set; }            // BuyBackOrderOwnSystem.BuyBackGrade
        public string? SourcingMarket { get; set; }           // Händler-Adresse Land
        /// <summary>
        /// GenerateReport sets this to false for every entry it creates.
        /// </summary>
        public bool IsCounterOffer { get; set; }

        /// <summary>
        /// These five values are derived in GenerateReport from the performance's cost list, total
        /// costs, profit and Marge; see the entry construction there.
        /// </summary>
        public decimal VariableCosts { get; set; }            // Summe aller variablen Kosten
        public decimal ContributionMarginI { get; set; }      // Deckungsbeitrag I
        public decimal ContributionMarginRate { get; set; }   // DB-Quote in %
        public decimal SalesTax { get; set; }                 // Steuer (Spalte L)
        public decimal Profit { get; set; }                   // Gewinn
        public decimal ProfitMargin { get; set; }             // Marge in %

        public int SalesCycle { get; set; }                   // Tage
        public int ProcessingCycle { get; set; }              // Tage

        public string? UsedSpareParts { get; set; }           // Semikolon-getrennt
        public string? RepairType { get; set; }               // Display / Akku
        public int RepairTime { get; set; }                   // Minuten

        public DateTime SyncedAt { get; set; }
    }

    /// <summary>
    /// Orchestrator der die bestehenden Engines der Reihe nach aufruft
    /// und alle finanziellen Kennzahlen zusammenführt.
    /// Führt automatisch einen Orderline-/Performance-Vergleich durch
    /// und bricht bei zu großer Differenz ab.
    /// </summary>
    public class SalesReportService
    {
        /// <summary>
        /// Configured with SkipReported in the constructor. After GetOrderlinePerformances runs,
        /// its skip counters and its ErrorList are copied into the diagnostic log.
        /// </summary>
        private readonly ReportingProcessor _reportingProcessor;
        private readonly OrderlineService _orderlineService;
        private readonly SalesReportEntryService _salesReportEntryService;
        private readonly TransactionService _transactionService;
        private readonly CustomerService _customerService;
        private readonly AddressService _addressService;
        private readonly BuyBackOrderService _buyBackOrderService;
        private readonly DeviceService _deviceService;
        private readonly TimeTrackingService _timeTrackingService;
        private readonly EmailHelper _emailHelper;
        /// <summary>
        /// Diagnostic log shared by GenerateReport and SendReportEmail. It is cleared at the start
        /// of each report, so it only ever holds the latest run.
        /// </summary>
        private readonly List<string> _errorList;

        /// <summary>
        /// Every data service is built on the same DBManager passed in here; only EmailHelper is
        /// created without it.
        /// </summary>
        public SalesReportService(DBManager dbManager)
        {
            _reportingProcessor = new ReportingProcessor { SkipReported = true };
            _orderlineService = new OrderlineService(dbManager);
            _salesReportEntryService = new SalesReportEntryService(dbManager);
            _transactionService = new TransactionService(dbManager);
            _customerService = new CustomerService(dbManager);
            _addressService = new AddressService(dbManager);
            _buyBackOrderService = new BuyBackOrderService(dbManager);
            _deviceService = new DeviceService(dbManager);
            _timeTrackingService = new TimeTrackingService(dbManager);
            _emailHelper = new EmailHelper();
            _errorList = new List<string>();
        }

        /// <summary>
        /// Returns the entries created in this run, or an empty list when the run is aborted for
        /// too large a count difference. Each returned entry has already been stored, and a report
        /// mail has been sent in either case.
        /// </summary>
        public List<SalesReportEntry> GenerateReport(DateTime from, DateTime to)
        {
            // Vergleich: Orderlines vs. Performances
            var orderlines = _orderlineService.OnlyReportingGetOrderlinesByDateRange(from, to);
            // Only `from` is passed to the processor; the upper bound affects the result only
            // through the order line query above.
            var performances = _reportingProcessor.GetOrderlinePerformances(orderlines, from);

            // Diagnoselog aufbauen
            _errorList.Clear();
            // The Differenz line is signed here (order lines minus performances), while the abort
            // check below uses its absolute value.
            _errorList.Add($"Zeitraum: {from:yyyy-MM-dd} bis {to:yyyy-MM-dd}");
            _errorList.Add($"Orderlines Count: {orderlines.Count}");
            _errorList.Add($"Performances Count: {performances.Count}");
            _errorList.Add($"Differenz: {orderlines.Count - performances.Count}");
            _errorList.Add("");
            _errorList.Add("=== Übersprungen in ReportingProcessor ===");
            _errorList.Add($"Device null: {_reportingProcessor.SkippedDeviceNull}");
            _errorList.Add($"BankTransactionDate null/MinValue: {_reportingProcessor.SkippedBankTransactionNull}");
            _errorList.Add($"Order.Price == 0: {_reportingProcessor.SkippedOrderPriceZero}");
            _errorList.Add($"Bereits existiert: {_reportingProcessor.SkippedAlreadyExists}");
            _errorList.Add("");
            _errorList.AddRange(_reportingProcessor.ErrorList);
            _errorList.Add("");

            // Prüfe Abweichung
            var difference = Math.Abs(orderlines.Count - performances.Count);
            // Either direction counts. For example, 120 order lines against 101 performances gives
            // 19 and the run continues. 100 against 120 gives 20 and the run aborts.
            var hasErrors = difference >= 20;

            if (hasErrors)
            {
                _errorList.Add("");
                _errorList.Add("=== VERARBEITUNG ABGEBROCHEN ===");
                _errorList.Add($"Abweichung zu groß: {difference} (Orderlines: {orderlines.Count}, Performances: {performances.Count})");

                // E-Mail mit detaillierter Fehlerbeschreibung
                SendReportEmail(from, to, 0, orderlines.Count, performances.Count, hasErrors);
                // The abort path stores nothing and returns before the loop. The mail above
                // already reported 0 processed entries.
                return new List<SalesReportEntry>();
            }

            var reportEntries = new List<SalesReportEntry>();
            // Counts only performances skipped for missing costs. Performances skipped for a null
            // device or order are logged but not counted here.
            int skippedNoCosts = 0;

            foreach (var p in performances)
            {
                // A skipped performance still counts in performancesCount, so every skip makes
                // processedCount smaller than it and also routes the report mail to the Zapier
                // address.
                if (p.Device == null || p.Order == null)
                {
                    _errorList.Add($"Performance mit Device/Order null: OrderlineId {p.OrderlineId}");
                    continue;
                }

                // Prüfe ob Kosten vorhanden sind
                if (p.CostsDetailsList == null || p.CostsDetailsList.Count == 0)
                {
                    skippedNoCosts++;
                    _errorList.Add($"Keine Kosteninformationen: OrderlineId {p.OrderlineId}");
                    Console.WriteLine($"Keine Kosteninformationen vorhanden für Orderline: {p.OrderlineId}");
                    continue;
                }

                // ── Steuer aus CostsDetailsList extrahieren ──
                var steuerCost = p.CostsDetailsList
                    .FirstOrDefault(c => c.Identifier == "Steuern")?.Amount ?? 0;

                // ── Variable Kosten = alle Kosten außer Steuern ──
                var variableCosts = p.CostsTotal - steuerCost;

                // ── Deckungsbeitrag I = Gewinn + Steuer ──
                var contributionMarginI = p.Profit + steuerCost;

                // ── Händler-Herkunft ──
                var transaction = _transactionService.GetTransactionById(p.Device.TransactionId);

                // ── SalesMarket (Kundenstandort) ──
                var salesMarket = ResolveSalesMarket(p.Order.CustomerId);

                // ── SourcingChannel aus Transaction ──
                var sourcingChannel = transaction?.SourcingChannel ?? "";

                // ── SourcingMarket (Händler-Standort) ──
                var sourcingMarket = ResolveSourcingMarket(transaction?.CustomerId ?? 0);

                // ── SourcingGrade aus BuyBackOrderOwnSystem ──
                var buyBackOrder = transaction != null ? _buyBackOrderService.GetBuyBackOrderByTransactionId(transaction.Id) : null;
                // When the transaction lookup returns null, no buy-back order is looked up.
                // Channel, grade and external order id then fall back to empty strings, and the
                // market does too, via customer id 0.
                var sourcingGrade = buyBackOrder?.BuyBackGrade.ToString() ?? "";

                // ── Verwendete Spare Parts ──
                var spareParts = _deviceService.GetSparePartsForDeviceAsList(p.Device.Id);
                // Part types are joined in list order with duplicates kept. For example, parts of
                // type Display and Battery give "Display; Battery"; no parts give an empty string.
                var usedSpareParts = spareParts != null && spareParts.Count > 0
                    ? string.Join("; ", spareParts.Select(sp => sp.Type))
                    : "";

                // ── RepairType ──
                var repairType = DetermineRepairType(spareParts);

                // ── RepairTime ──
                var refurbishmentTime = _timeTrackingService.GetLatestRefurbishmentByRepairId(p.Device.RepairId);
                // Uses the latest refurbishment record for the device's repair id. The int cast
                // truncates, so 1 h 29 min 50 s becomes 89. The value is 0 when no record exists.
                var repairTime = refurbishmentTime != null ? (int)refurbishmentTime.Time.TotalMinutes : 0;

                var entry = new SalesReportEntry
                {
                    SaleDate = p.OrderDate,
                    SalesChannel = p.Order.SalesChannel,
                    ExternalOrderNumber = p.Order.OrderId,
                    SalesMarket = salesMarket,
                    Brand = p.Device.Brand,
                    Product = p.Device.Model,
                    Storage = p.Device.Storage,
                    SalesCondition = p.Device.Condition, // Einfach Condition verwenden
                    SalesPrice = Math.Round((decimal)p.SalesPrice, 2),
                    RepairId = p.Device.RepairId,

                    PurchasePrice = Math.Round((decimal)p.PurchasePrice, 2),                        // Ankaufspreis ohne Steuer
                    PurchasePriceVariable = Math.Round((decimal)p.PurchasePriceFees, 2),            // Steuer
                    PurchasePriceTotal = Math.Round((decimal)p.PurchasePriceWithFees, 2),           // Inkl Steuer
                    SourcingChannel = sourcingChannel,                                               // Aus Transaction.SourcingChannel
                    SourcingExternalOrderId = buyBackOrder?.OrderId ?? "",                           // Aus BuyBackOrderOwnSystem.OrderId
                    SourcingGrade = sourcingGrade,                                                   // Aus BuyBackOrderOwnSystem.BuyBackGrade
                    SourcingMarket = sourcingMarket,                                                 // Aus Transaction.CustomerId
                    IsCounterOffer = false,

                    VariableCosts = Math.Round((decimal)variableCosts, 2),
                    ContributionMarginI = Math.Round((decimal)contributionMarginI, 2),               // Gewinn + Steuer
                    ContributionMarginRate = Math.Round((decimal)p.Marge * 100, 2),                  // DB-Quote = Marge aus Performance
                    SalesTax = Math.Round((decimal)steuerCost, 2),
                    Profit = Math.Round((decimal)p.Profit, 2),
                    ProfitMargin = Math.Round((decimal)p.Marge * 100, 2),

                    SalesCycle = p.SalesCycle,
                    ProcessingCycle = p.ProcessingCycle,

                    UsedSpareParts = usedSpareParts,
                    RepairType = repairType,
                    RepairTime = repairTime,

                    SyncedAt = DateTime.MinValue // noch nicht synchronisiert
                };

                // Each entry is stored before the next performance is processed. If a later
                // iteration throws, the rows stored so far stay in place and no mail is sent.
                _salesReportEntryService.CreateSalesReportEntry(entry);
                reportEntries.Add(entry);
            }

            // The summary is only reached on the non-aborted path, after every performance has
            // been handled.
            _errorList.Add("");
            _errorList.Add($"=== Zusammenfassung ===");
            _errorList.Add($"Erfolgreich verarbeitet: {reportEntries.Count}");
            _errorList.Add($"Übersprungen (Keine Kosteninformationen): {skippedNoCosts}");

            // E-Mail immer senden (Erfolg oder Fehler)
            SendReportEmail(from, to, reportEntries.Count, orderlines.Count, performances.Count, hasErrors);

            return reportEntries;
        }

        /// <summary>
        /// Sendet einen Report per E-Mail mit Erfolgs- oder Fehlerstatus.
        /// Bei Abweichungen wird zusätzlich an Zapier gesendet.
        /// </summary>
        private void SendReportEmail(DateTime from, DateTime to, int processedCount, int orderlinesCount, int performancesCount, bool hasErrors)
        {
            // The subject prefixes the status to the period, formatted as yyyy-MM-dd for both
            // `from` and `to`.
            var statusEmoji = hasErrors ? "❌ FEHLER" : "✅ Erfolgreich";
            var subject = $"{statusEmoji}: SalesReport {from:yyyy-MM-dd} bis {to:yyyy-MM-dd}";

            var htmlBody = "<html><body style='font-family: Arial, sans-serif;'>";

            // On the completed path hasErrors is always false, because aborting returns earlier. A
            // count difference of 1 to 19 therefore still gets the green banner.
            if (hasErrors)
            {
                htmlBody += "<div style='background-color: #ffcccc; padding: 15px; border-left: 5px solid #ff0000; margin-bottom: 20px;'>";
                htmlBody += "<h2 style='color: #cc0000; margin: 0;'>⚠️ ABWEICHUNG ERKANNT</h2>";
                htmlBody += $"<p style='margin: 10px 0 0 0;'><strong>Orderlines ({orderlinesCount}) und Performances ({performancesCount}) stimmen nicht überein!</strong></p>";
                htmlBody += "</div>";
            }
            else
            {
                htmlBody += "<div style='background-color: #ccffcc; padding: 15px; border-left: 5px solid #00cc00; margin-bottom: 20px;'>";
                htmlBody += "<h2 style='color: #006600; margin: 0;'>✓ Report erfolgreich erstellt</h2>";
                htmlBody += "</div>";
            }

            htmlBody += "<pre style='background-color: #f5f5f5; padding: 15px; border: 1px solid #ddd; overflow-x: auto;'>";
            // Log lines are joined with CRLF inside the pre block, and angle brackets are escaped
            // so log text is shown rather than parsed as tags.
            htmlBody += string.Join("\r\n", _errorList).Replace("<", "&lt;").Replace(">", "&gt;");
            htmlBody += "</pre></body></html>";

            // Sende an Logging-E-Mail
            _emailHelper.SendEmail(
                MailAddresses.logging,
                subject,
                htmlBody,
                null,
                true
            );

            // Zusätzlich an Zapier bei Fehler oder Abweichung
            var difference = Math.Abs(orderlinesCount - performancesCount);
            // Also true for small differences and for skipped performances. For example, 100 order
            // lines, 100 performances and 98 processed (two without costs) sends to Zapier even
            // though the banner is green.
            var reportFailed = hasErrors || difference > 0 || processedCount != performancesCount;

            if (reportFailed)
            {
                // The Zapier address receives the same subject and body as the logging address.
                _emailHelper.SendEmail(
                    MailAddresses.handlingZapier,
                    subject,
                    htmlBody,
                    null,
                    true
                );
            }
        }

        // ================================================================
        //  Helper-Methoden
        // ================================================================

        /// <summary>
        /// Ermittelt den Kundenstandort (Verkaufsmarkt) über Customer → Address → Country.
        /// </summary>
        private string ResolveSalesMarket(int customerId)
        {
            // Returns an empty string when the customer or the address cannot be found. Otherwise
            // it returns the address Country as stored.
            var customer = _customerService.GetCustomerById(customerId);
            if (customer == null) return "";

            var address = _addressService.GetAddressById(customer.AddressId);
            return address?.Country ?? "";
        }

        /// <summary>
        /// Ermittelt den Händlerstandort über Customer → Address → Country.
        /// </summary>
        private string ResolveSourcingMarket(int customerId)
        {
            // Id 0 is the fallback GenerateReport passes when no transaction exists, so no lookup
            // is made for it.
            if (customerId == 0) return "";

            var customer = _customerService.GetCustomerById(customerId);
            if (customer == null) return "";

            var address = _addressService.GetAddressById(customer.AddressId);
            return address?.Country ?? "";
        }

        /// <summary>
        /// Ermittelt die Art der Reparatur anhand der verwendeten Spare Parts.
        /// </summary>
        private string? DetermineRepairType(List<SparePart>? spareParts)
        {
            // Returns null rather than an empty string when there are no parts, unlike the
            // UsedSpareParts text built in GenerateReport.
            if (spareParts == null || spareParts.Count == 0)
                return null;

            // Distinct types are joined into one string so that a single case-insensitive
            // substring search covers all parts.
            var types = spareParts.Select(sp => sp.Type).Distinct().ToList();

            // Case-insensitive Suche
            var joinedTypes = string.Join("; ", types);

            // Battery is checked first, so a device with both battery and display parts is classed
            // as "Akku". Any type containing the word matches, for example "battery cover".
            if (joinedTypes.IndexOf("Battery", StringComparison.OrdinalIgnoreCase) >= 0)
                return "Akku";

            if (joinedTypes.IndexOf("Display", StringComparison.OrdinalIgnoreCase) >= 0)
                return "Display";

            // Null when neither word appears, for example when the only part type is "Camera".
            return null;
        }
    }
}
