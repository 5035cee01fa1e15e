/*
 * Decides, for each repair ID, whether a counter-offer should be made on its buy-back order by
 * comparing the price paid with a market price for the grade the device actually has. That grade
 * is derived from the repair's defects and the device condition. The price is found by matching
 * the device's model, storage and grade code against a trade-in catalog read from an Excel sheet,
 * then finding the matching Back Market buy-back listing and its competitors' price-to-win. The
 * catalog and all listings are loaded once in the constructor and reused for every repair. The
 * current repair's records are held in fields that each loop pass overwrites.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using OfficeOpenXml;
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.BackMarket;
using EigenbelegToolAlpha.APIHandler.BackMarket.Models;
using EigenbelegToolAlpha.Calculation;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.OnlyForObjects;

namespace EigenbelegToolAlpha.UI.Workflows.CounterOffer
{
    /// <summary>
    /// Result row for one repair: the grade and price the device was bought at, next to the grade
    /// and market price it should have, plus the verdict.
    /// </summary>
    public class CounterOfferDecision
    {
        public int RepairId { get; set; }
        public string OrderId { get; set; }
        public BuyBackGradeDefinition.Grade PurchaseGrade { get; set; }
        public BuyBackGradeDefinition.Grade DownrankGrade { get; set; }
        public decimal PurchasePrice { get; set; }
        public decimal DownrankPrice { get; set; }
        public bool IsCounterOffer { get; set; }
    }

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
        /// Catalog rows and listings fetched once per instance; later changes in the Excel file or
        /// on Back Market are not seen until a new instance is created.
        /// </summary>
        private List<TradeInCatalog> _tradeInCatalog;
        private List<EigenbelegToolAlpha.APIHandler.BackMarket.Responses.BuyBackListing> _buyBackListings;

        public CounterOfferDecisionMaker()
        {
            _dBManager = new DBManager();
            _repairService = new RepairService(_dBManager);
            _deviceService = new DeviceService(_dBManager);
            _transactionService = new TransactionService(_dBManager);
            _buyBackOrderService = new BuyBackOrderService(_dBManager);
            _backMarketAPIHandler = new BackMarketAPIHandler(false);

            // The constructor does file I/O and an API call, and throws FileNotFoundException when
            // the catalog file is missing.
            _tradeInCatalog = ReadCatalogXslFile();
            _buyBackListings = _backMarketAPIHandler.GetAllBuyBackListings();
        }

        public List<CounterOfferDecision> ProcessPotentialCounterOffers(List<int> repairIds)
        {
            List<CounterOfferDecision> counterOfferDecisions = new List<CounterOfferDecision>();

            foreach (int id in repairIds)
            {
                _repair = _repairService.GetRepairById(id);
                // Must run before the initializer below, because RetrieveGrade and RetrievePrice
                // read _device and _buyBackOrder from the fields set here.
                SetConnectedObjsNoEFCore();

                var counterOfferDecision = new CounterOfferDecision
                {
                    RepairId = _repair.Id,
                    OrderId = _buyBackOrder.OrderId,
                    PurchaseGrade = _buyBackOrder.BuyBackGrade,
                    DownrankGrade = RetrieveGrade(),
                    PurchasePrice = (decimal)_buyBackOrder.OriginalPrice,
                    DownrankPrice = RetrievePrice(),
                    IsCounterOffer = true
                };

                // The true set in the initializer is only a placeholder; the real verdict comes
                // from comparing the two prices.
                counterOfferDecision.IsCounterOffer = IsCounterOfferNecessary(counterOfferDecision);

                counterOfferDecisions.Add(counterOfferDecision);
            }

            return counterOfferDecisions;
        }

        /// <summary>
        /// With purchase 100 and downrank 115, the difference is -15, so the result is true. With
        /// purchase 8, it is false. With purchase 100 and downrank 95, the difference is 5, so
        /// false. With purchase 100 and downrank 80, the difference is 20, so true. A downrank
        /// price of zero (nothing found) with purchase 50 also gives true.
        /// </summary>
        private bool IsCounterOfferNecessary(CounterOfferDecision counterOfferDecision)
        {
            var profitWithPurchaseGrade = counterOfferDecision.PurchasePrice - counterOfferDecision.DownrankPrice;

            if (counterOfferDecision.DownrankPrice > counterOfferDecision.PurchasePrice && profitWithPurchaseGrade <= -10)
            {
                return true;
            }

            // Purchases of 10 or less never trigger a counter-offer unless the first rule already
            // matched.
            if (counterOfferDecision.PurchasePrice <= 10) { return false; }

            if (profitWithPurchaseGrade < 10) { return false; }

            return true;
        }

        /// <summary>
        /// The chain runs repair → device → transaction → buy-back order, each lookup keyed by the
        /// previous record.
        /// </summary>
        private void SetConnectedObjsNoEFCore()
        {
            _device = _deviceService.GetDeviceByRepairId(_repair.Id);
            _transaction = _transactionService.GetTransactionById(_device.TransactionId);
            _buyBackOrder = _buyBackOrderService.GetBuyBackOrderByTransactionId(_transaction.Id);
        }

        private BuyBackGradeDefinition.Grade RetrieveGrade()
        {
            return BuyBackGradeDefinition.GetDropdownGrade(_repair.Defects, _device.Condition);
        }

        private decimal RetrievePrice()
        {
            // The grade is recomputed here, so the catalog grade code always matches the
            // DownrankGrade stored on the decision.
            var gradeCodeString = GradeCodeTranslation.gradeToText[RetrieveGrade()];

            // A catalog row needs exact equality on model text, storage number and grade code; any
            // mismatch ends in a price of zero.
            var tradeInData = _tradeInCatalog.FirstOrDefault(c => c.Model == _device.Model && c.Storage == _device.Storage && c.GradeCode == gradeCodeString);
            if (tradeInData == null) { return decimal.Zero; }

            var buyBackListing = _buyBackListings.FirstOrDefault(l => l.ProductId == tradeInData.ProductId
                                                                   && l.AestheticGradeCode == tradeInData.GradeCode);

            // Suche nach de | Fallback nach irgendwas
            if (buyBackListing == null) { return decimal.Zero; }
            // When no competitor data comes back, the listing is set to 1.00, then after a
            // five-second pause competitors are queried again and the listing is set back to 0.00,
            // blocking the calling thread meanwhile.
            var buyBackCompetitors = _backMarketAPIHandler.GetBuyBackCompetitor(buyBackListing.ListingId);
            if (buyBackCompetitors == null)
            {
                _backMarketAPIHandler.UpdateBuyBackListing(buyBackListing.ListingId, "1.00");
                Thread.Sleep(5000);
                buyBackCompetitors = _backMarketAPIHandler.GetBuyBackCompetitor(buyBackListing.ListingId);
                _backMarketAPIHandler.UpdateBuyBackListing(buyBackListing.ListingId, "0.00");
            }
            if (buyBackCompetitors == null) { return decimal.Zero; }

            // Prefers the first competitor whose market contains "de" (case-insensitive) and whose
            // price parses with invariant culture. For example, "1,234.50" parses as 1234.50.
            var deutschCompetitor = buyBackCompetitors.FirstOrDefault(c => !string.IsNullOrEmpty(c.Market) &&
                                                                          c.Market.ToLower().Contains("de") &&
                                                                          decimal.TryParse(c.PriceToWin?.Amount, NumberStyles.Any, CultureInfo.InvariantCulture, out _));

            if (deutschCompetitor != null &&
                decimal.TryParse(deutschCompetitor.PriceToWin?.Amount, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal deutschPrice))
            {
                return deutschPrice;
            }

            // fallback
            foreach (var competitor in buyBackCompetitors)
            {
                if (decimal.TryParse(competitor.PriceToWin?.Amount, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal price))
                {
                    return price;
                }
            }

            return 0;
        }

        private List<TradeInCatalog> ReadCatalogXslFile()
        {
            // The path is relative, so the file is looked up under Resources in the process's
            // current working directory.
            string filePath = Path.Combine("Resources", "Trade-in_Catalog_EU.xlsx");

            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("Excel-Datei nicht gefunden", filePath);
            }

            List<TradeInCatalog> products = new List<TradeInCatalog>();

            using (ExcelPackage package = new ExcelPackage(new FileInfo(filePath)))
            {
                ExcelWorksheet worksheet = package.Workbook.Worksheets["Smartphones"];
                int rowCount = worksheet.Dimension.Rows;

                // Data starts at row 5 of the "Smartphones" sheet; the earlier rows are not read.
                for (int row = 5; row <= rowCount; row++)
                {
                    // Rows with an empty column 5 (storage) are skipped. A non-empty but
                    // non-numeric storage or grade, or an invalid GUID in column 11, throws and
                    // aborts the whole load.
                    if (string.IsNullOrEmpty(worksheet.Cells[row, 5].Text)) { continue; }

                    // Columns 7, 9 and 10 are not read; Model, Storage and GradeCode are the
                    // fields RetrievePrice matches on, and ProductId links a row to a buy-back
                    // listing.
                    var product = new TradeInCatalog
                    {
                        Region = worksheet.Cells[row, 1].Text,
                        Category = worksheet.Cells[row, 2].Text,
                        Brand = worksheet.Cells[row, 3].Text,
                        Model = worksheet.Cells[row, 4].Text,
                        Storage = int.Parse(worksheet.Cells[row, 5].Text),
                        Grade = int.Parse(worksheet.Cells[row, 6].Text),
                        Currency = worksheet.Cells[row, 8].Text,
                        ProductId = Guid.Parse(worksheet.Cells[row, 11].Text),
                        GradeCode = worksheet.Cells[row, 12].Text
                    };

                    products.Add(product);
                }
            }

            return products;
        }
    }
}
