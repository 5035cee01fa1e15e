/*
 * Decides for a batch of repairs whether a counter offer to the buy-back customer is worthwhile.
 * The constructor reads the trade-in catalog from an Excel sheet and fetches all buy-back listings
 * once, and both lists are reused for every repair. For each repair id, the repair, device,
 * transaction and buy-back order are loaded into fields. The grade is then derived from the
 * defects and the device condition, and a downrank price is taken from competitor prices for the
 * matching listing. Comparing that price with the original purchase price sets IsCounterOffer.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.BackMarket;
using EigenbelegToolAlpha.APIHandler.BackMarket.Models;
using EigenbelegToolAlpha.APIHandler.BackMarket.Responses;
using EigenbelegToolAlpha.Calculation;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EigenbelegToolAlpha.UI.Workflows.CounterOffer
{
    public class CounterOfferDecisionMaker
    {
        private DBManager _dBManager;
        private RepairService _repairService;
        private DeviceService _deviceService;
        private TransactionService _transactionService;
        private BuyBackOrderService _buyBackOrderService;
        private BackMarketAPIHandler _backMarketAPIHandler;

        private Transaction _transaction;
        private Repair _repair;
        private Device _device;
        private BuyBackOrderOwnSystem _buyBackOrder;

        /// <summary>
        /// Only assigned in the constructor, from the "Smartphones" sheet.
        /// </summary>
        private List<TradeInCatalog> _tradeInCatalog;
        /// <summary>
        /// Fetched once at construction; RetrievePrice matches these listings by product id and
        /// aesthetic grade code.
        /// </summary>
        private List<BuyBackListing> _buyBackListings;

        public CounterOfferDecisionMaker()
        {
            _dBManager = new DBManager();
            _repairService = new RepairService(_dBManager);
            _deviceService = new DeviceService(_dBManager);
            _transactionService = new TransactionService(_dBManager);
            _buyBackOrderService = new BuyBackOrderService(_dBManager);

            _backMarketAPIHandler = new BackMarketAPIHandler();

            // Construction therefore throws FileNotFoundException when the catalog file is absent,
            // before any repair is processed.
            _tradeInCatalog = ReadCatalogXslFile();
            _buyBackListings = _backMarketAPIHandler.GetAllBuyBackListings();
        }

        public List<CounterOfferDecision> ProcessPotentialCounterOffers(List<int> repairIds)
        {
            var counterOffers = new List<CounterOfferDecision>();

            foreach (var repairId in repairIds)
            {
                // The repair must be loaded first, because SetConnectedObjsNoEFCore and the
                // initializer below read it from the _repair field.
                _repair = _repairService.GetRepairById(repairId);
                SetConnectedObjsNoEFCore();

                // The initializer reads the fields set just above. RetrievePrice derives the grade
                // again internally, and the true given to IsCounterOffer is overwritten on the
                // next line.
                CounterOfferDecision counterOffer = new CounterOfferDecision
                {
                    RepairId = _repair.Id,
                    OrderId = _buyBackOrder.OrderId,
                    PurchaseGrade = _buyBackOrder.BuyBackGrade,
                    DownrankGrade = RetrieveGrade(),
                    PurchasePrice = (decimal)_buyBackOrder.OriginalPrice,
                    DownrankPrice = RetrievePrice(),
                    IsCounterOffer = true,
                };

                counterOffer.IsCounterOffer = IsCounterOfferNecessary(counterOffer);
                counterOffers.Add(counterOffer);
            }

            return counterOffers;
        }

        private bool IsCounterOfferNecessary(CounterOfferDecision counterOfferDecision)
        {
            // delta is purchase minus downrank, so it is positive when the downrank price is
            // lower.
            decimal delta = counterOfferDecision.PurchasePrice - counterOfferDecision.DownrankPrice;

            // Fall 1: Downrank Price viel hoeher
            if (counterOfferDecision.DownrankPrice > counterOfferDecision.PurchasePrice && delta <= -10m)
            {
                // E.g. purchase 100 and downrank 115 give delta -15, so a counter offer is
                // flagged.
                return true;
            }
            // Fall 2: Ankaufspreis zu gering, dadurch lohnt sich kein CO
            else if (counterOfferDecision.PurchasePrice <= 10m)
            {
                // E.g. a purchase price of 8 returns false here whatever the downrank price,
                // unless case 1 already matched.
                return false;
            }
            // Fall 3: Purchase vs. Downrank nicht signifikant genug, deshalb bringt CO nichts
            else if (delta < 10m)
            {
                // E.g. purchase 100 and downrank 95 give delta 5, so the result is false.
                return false;
            }

            // Only a purchase price above 10 with a delta of at least 10 reaches this line, e.g.
            // purchase 100 and downrank 80 give delta 20.
            return true;
        }

        /// <summary>
        /// Setzt die verbundenen Objekte: Device, Transaction und BuyBackOrderOwnSystem
        /// Basierend auf der aktuellen Repair
        /// </summary>
        private void SetConnectedObjsNoEFCore()
        {
            // Each lookup feeds the next: the repair id finds the device, its TransactionId finds
            // the transaction, and that transaction's Id finds the buy-back order.
            _device = _deviceService.GetDeviceByRepairId((int)_repair.Id);
            _transaction = _transactionService.GetTransactionById((int)_device.TransactionId);
            _buyBackOrder = _buyBackOrderService.GetBuyBackOrderByTransactionId(_transaction.Id);
        }

        /// <summary>
        /// Ermittelt die Grade anhand der Defekte und des Gerätezustands.
        /// </summary>
        private BuyBackGradeDefinition.Grade RetrieveGrade()
        {
            // The grade depends only on the repair's defects and the device's condition.
            return BuyBackGradeDefinition.GetDropdownGrade(_repair.Defects, _device.Condition);
        }

        private decimal RetrievePrice()
        {
            // The grade is turned into the text code stored in the catalog's GradeCode column, so
            // that the lookup below can compare text with text.
            string gradeCodeString = GradeCodeTranslation.gradeToText[RetrieveGrade()];

            // Model and storage must equal the device's values exactly, and the first matching
            // catalog row wins.
            var tradeInData = _tradeInCatalog.FirstOrDefault(c => c.Model == _device.Model &&
                                                                  c.Storage == _device.Storage &&
                                                                  c.GradeCode == gradeCodeString);

            // Each failed lookup step in this method returns 0 instead of throwing.
            if (tradeInData == null) { return 0m; }


            var buyBackListing = _buyBackListings.FirstOrDefault(l => l.ProductId == tradeInData.ProductId &&
                                                                      l.AestheticGradeCode == tradeInData.GradeCode);

            if (buyBackListing == null) { return 0m; }


            List<BuyBackCompetitor> buyBackCompetitors = _backMarketAPIHandler.GetBuyBackCompetitor(buyBackListing.ListingId);

            // When no competitors come back, the listing is updated with "1.00" and the query is
            // retried after 5 seconds and, if still null, after 10 more. The listing is then
            // updated with "0.00". These sleeps block the calling thread for up to 15 seconds per
            // repair.
            if (buyBackCompetitors == null)
            {
                _backMarketAPIHandler.UpdateBuyBackListing(buyBackListing.ListingId, "1.00");
                System.Threading.Thread.Sleep(5000);
                buyBackCompetitors = _backMarketAPIHandler.GetBuyBackCompetitor(buyBackListing.ListingId);
                if (buyBackCompetitors == null)
                {
                    System.Threading.Thread.Sleep(10000);
                    buyBackCompetitors = _backMarketAPIHandler.GetBuyBackCompetitor(buyBackListing.ListingId);
                }
                _backMarketAPIHandler.UpdateBuyBackListing(buyBackListing.ListingId, "0.00");
            }

            if (buyBackCompetitors == null) { return 0m; }

            // A competitor whose lowercase market contains "de" and whose PriceToWin amount parses
            // is preferred.
            var deCompetitor = buyBackCompetitors.FirstOrDefault(c =>
                !string.IsNullOrEmpty(c.Market) &&
                c.Market.ToLower().Contains("de") &&
                decimal.TryParse(
                    c.PriceToWin?.Amount,
                    System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture,
                    out _)
            );

            if (deCompetitor != null)
            {
                // Parsing uses the invariant culture with NumberStyles.Any, so "12.50" reads as
                // 12.5 and "1,250.00" as 1250.
                if (decimal.TryParse(
                        deCompetitor.PriceToWin?.Amount,
                        System.Globalization.NumberStyles.Any,
                        System.Globalization.CultureInfo.InvariantCulture,
                        out decimal price))
                {
                    return price;
                }
            }

            // Without such a competitor, the first parsable price of any market is used, in list
            // order.
            foreach (var competitor in buyBackCompetitors)
            {
                if (decimal.TryParse(
                        competitor.PriceToWin?.Amount,
                        System.Globalization.NumberStyles.Any,
                        System.Globalization.CultureInfo.InvariantCulture,
                        out decimal price))
                {
                    return price;
                }
            }

            return 0m;
        }

        /// <summary>
        /// The path is relative to the process's current directory.
        /// </summary>
        private List<TradeInCatalog> ReadCatalogXslFile()
        {
            // Pfad zur Excel-Datei
            string catalogFilePath = Path.Combine("Resources", "Trade-in_Catalog_EU.xlsx");
            // Prüfen, ob die Datei existiert
            if (!File.Exists(catalogFilePath))
            {
                throw new FileNotFoundException("Excel-Datei nicht gefunden", catalogFilePath);
            }

            List<TradeInCatalog> smartphoneCatalogData = new List<TradeInCatalog>();

            using (var package = new ExcelPackage(new FileInfo(catalogFilePath)))
            {
                var smartphoneSheet = package.Workbook.Worksheets["Smartphones"];
                int rowCount = smartphoneSheet.Dimension.Rows;

                // Data starts at row 5; the rows above it are not read.
                for (int row = 5; row <= rowCount; row++)
                {
                    // Rows with an empty storage cell in column 5 are skipped. Any other
                    // non-numeric storage or grade, or a malformed product id in column 11, makes
                    // int.Parse or Guid.Parse throw and aborts the whole read.
                    if (string.IsNullOrEmpty(smartphoneSheet.Cells[row, 5].Text)) { continue; }

                    var catalogEntry = new TradeInCatalog
                    {
                        Region = smartphoneSheet.Cells[row, 1].Text,
                        Category = smartphoneSheet.Cells[row, 2].Text,
                        Brand = smartphoneSheet.Cells[row, 3].Text,
                        Model = smartphoneSheet.Cells[row, 4].Text,
                        Storage = int.Parse(smartphoneSheet.Cells[row, 5].Text),
                        Grade = int.Parse(smartphoneSheet.Cells[row, 6].Text),
                        Currency = smartphoneSheet.Cells[row, 8].Text,
                        ProductId = Guid.Parse(smartphoneSheet.Cells[row, 11].Text),
                        GradeCode = smartphoneSheet.Cells[row, 12].Text,
                    };

                    smartphoneCatalogData.Add(catalogEntry);
                }
            }

            return smartphoneCatalogData;
        }
    }
}
