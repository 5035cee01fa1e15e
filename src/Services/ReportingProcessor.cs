/*
 * Turns sold order lines into OrderlinePerformance records. For each line it loads the device, the
 * order, the purchase transaction and any buy-back order, and skips the line with a counter and an
 * ErrorList entry when one is missing or unusable. Profit comes from purchase price plus buy-back
 * fees, the order line's sales price and three costs: marketplace fees by sales channel,
 * margin-scheme VAT and material costs by grade and model. Counters and ErrorList are reset at the
 * start of every GetOrderlinePerformances call, so they describe only the last run. The static
 * totals are separate shared state that the reporting job fills.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Models.Calculation;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Works out the performance of sold order lines: device, purchase (transaction and buy-back
    /// order) and costs give profit, margin (as a fraction) and cycles. The static totals are the
    /// month's figures that the reporting job sets before ReportingDataProcessor.CollectData runs.
    /// </summary>
    public class ReportingProcessor
    {
        /// <summary>
        /// Static, so the values are shared by every instance and stay until overwritten; they are
        /// not touched by anything in this class.
        /// </summary>
        public static double RecommerceProfit;
        public static double RecommerceRevenue;
        public static double IxritorServicesProfit;
        public static double IxritorServicesRevenue;
        public static double MonthlyCosts;

        /// <summary>
        /// Per-instance skip counters, valid only for the most recent GetOrderlinePerformances
        /// call.
        /// </summary>
        public int SkippedDeviceNull;
        public int SkippedBankTransactionNull;
        public int SkippedOrderPriceZero;
        public int SkippedAlreadyExists;
        /// <summary>
        /// One readable message per skipped line; lines dropped by the from filter add no message.
        /// </summary>
        public List<string> ErrorList = new List<string>();
        /// <summary>Set by SalesReportService: order lines whose SalesReportEntry is stored already are skipped.</summary>
        public bool SkipReported;

        private readonly DeviceService _deviceService;
        private readonly OrderService _orderService;
        private readonly TransactionService _transactionService;
        private readonly BuyBackOrderService _buyBackOrderService;
        /// <summary>
        /// Supplies the fee, tax and buy-back cost formulas used in every performance.
        /// </summary>
        private readonly CostStructure _costStructure = new CostStructure();
        /// <summary>
        /// One DBManager is shared by all four services and the SalesReportEntry check.
        /// </summary>
        private readonly DBManager _dbManager = new DBManager();

        public ReportingProcessor()
        {
            _deviceService = new DeviceService(_dbManager);
            _orderService = new OrderService(_dbManager);
            _transactionService = new TransactionService(_dbManager);
            _buyBackOrderService = new BuyBackOrderService(_dbManager);
        }

        /// <summary>
        /// One performance per order line whose device, order and paid purchase are found; lines of
        /// orders shipped before from are left out. Skips are counted and logged in ErrorList.
        /// </summary>
        public List<OrderlinePerformance> GetOrderlinePerformances(List<Orderline> orderlines, DateTime? from = null)
        {
            // Counters and messages start fresh, so results of an earlier call are lost.
            SkippedDeviceNull = SkippedBankTransactionNull = SkippedOrderPriceZero = SkippedAlreadyExists = 0;
            ErrorList.Clear();
            var result = new List<OrderlinePerformance>();
            // Guards against an order line id appearing twice in the input; repeats count as
            // SkippedAlreadyExists, the same counter used for already reported lines.
            var seen = new HashSet<int>();

            foreach (Orderline ol in orderlines)
            {
                if (!seen.Add(ol.Id))
                {
                    SkippedAlreadyExists++;
                    continue;
                }

                Device device = _deviceService.GetDeviceById(ol.DeviceId);
                if (device == null)
                {
                    SkippedDeviceNull++;
                    ErrorList.Add($"Device nicht gefunden: OrderlineId {ol.Id}, DeviceId {ol.DeviceId}");
                    continue;
                }

                // A missing order is logged but raises no counter, so counters can sum to fewer
                // than the skipped lines.
                Order order = _orderService.GetOrderById(ol.OrderId);
                if (order == null)
                {
                    ErrorList.Add($"Bestellung nicht gefunden: OrderlineId {ol.Id}, OrderId {ol.OrderId}");
                    continue;
                }
                // Leaves out lines whose order shipped before from, silently and without counting;
                // with no from, every date passes.
                if (from.HasValue && order.DateShipped < from.Value)
                {
                    continue;
                }
                // With SkipReported, the line is skipped when any SalesReportEntry of this
                // external order number carries the device's RepairId; two lines of one order with
                // different devices are judged separately.
                if (SkipReported && _dbManager.GetDataTableOneFilter("SalesReportEntry", "ExternalOrderNumber", order.OrderId).Rows.Cast<DataRow>().Any(r => Convert.ToInt32(r["RepairId"]) == device.RepairId))
                {
                    SkippedAlreadyExists++;
                    continue;
                }
                // A zero price on either the order or the line skips it, which also avoids a
                // margin against a zero sales price.
                if (order.Price == 0 || ol.Price == 0)
                {
                    SkippedOrderPriceZero++;
                    ErrorList.Add($"Verkaufspreis 0: OrderlineId {ol.Id}, Bestellung {order.OrderId}");
                    continue;
                }

                Transaction transaction = _transactionService.GetTransactionById(device.TransactionId);
                // MinValue marks a purchase that has no bank payment date, so unpaid and missing
                // purchases share one counter.
                if (transaction == null || transaction.BankTransactionDate == DateTime.MinValue)
                {
                    SkippedBankTransactionNull++;
                    ErrorList.Add($"Ankauf nicht bezahlt/gefunden: OrderlineId {ol.Id}, TransactionId {device.TransactionId}");
                    continue;
                }

                BuyBackOrderOwnSystem buyBackOrder = _buyBackOrderService.GetBuyBackOrderByTransactionId(transaction.Id);
                // Without a buy-back order the grade is Unknown, which still feeds the material
                // cost lookup.
                BuyBackGradeDefinition.Grade grade = buyBackOrder?.BuyBackGrade ?? BuyBackGradeDefinition.Grade.Unknown;

                double purchasePrice = transaction.Amount;
                // Buy-back fees apply only to purchases sourced through Back Market; all other
                // channels add nothing.
                double purchaseFees = transaction.SourcingChannel == SourcingChannel.backMarket ? _costStructure.GetBuyBackFees(purchasePrice) : 0;
                double salesPrice = ol.Price;

                // Three fixed cost entries; the tax is charged only under Differenzbesteuerung and
                // uses both sales and purchase price.
                var costs = new List<OrderlinePerformanceCosts>
                {
                    new OrderlinePerformanceCosts { Identifier = "Marktplatzgebühren", Amount = GetMarketplaceCosts(order.SalesChannel, salesPrice) },
                    new OrderlinePerformanceCosts { Identifier = "Steuern", Amount = device.Taxation == "Differenzbesteuerung" ? _costStructure.GetTaxesMarginalVat(salesPrice, purchasePrice) : 0 },
                    new OrderlinePerformanceCosts { Identifier = "Materialkosten", Amount = new MaterialCostsCalculation(grade, device.Model).GetMaterialCosts() }
                };
                double costsTotal = costs.Sum(c => c.Amount);

                // Purchase fees are part of the purchase side, not of costsTotal.
                double profit = BusinessLogicCalculation.GetProfit(purchasePrice + purchaseFees, salesPrice, costsTotal);

                // Einkaufspreis and PurchasePrice, and Verkaufspreis and SalesPrice, hold the same
                // values. Cycles count whole days between dates with time ignored: paid on day 4
                // of a transaction dated day 1 and shipped on day 20 gives ProcessingCycle 3 and
                // SalesCycle 16.
                result.Add(new OrderlinePerformance
                {
                    OrderDate = order.DateShipped,
                    ExternalOrderNo = order.OrderId,
                    Einkaufspreis = purchasePrice,
                    Verkaufspreis = salesPrice,
                    PurchasePrice = purchasePrice,
                    PurchasePriceFees = purchaseFees,
                    PurchasePriceWithFees = purchasePrice + purchaseFees,
                    SalesPrice = salesPrice,
                    CostsDetailsList = costs,
                    CostsTotal = costsTotal,
                    Profit = profit,
                    Marge = BusinessLogicCalculation.GetMargin(profit, salesPrice),
                    SalesCycle = (order.DateShipped.Date - transaction.BankTransactionDate.Date).Days,
                    ProcessingCycle = (transaction.BankTransactionDate.Date - transaction.Date.Date).Days,
                    OrderlineId = ol.Id,
                    Device = device,
                    Order = order
                });
            }

            return result;
        }

        /// <summary>
        /// Marketplace fees for Back Market, eBay and Kaufland orders come from CostStructure; any
        /// other sales channel costs 0.
        /// </summary>
        private double GetMarketplaceCosts(string salesChannel, double salesPrice)
        {
            if (salesChannel == SalesChannel.backMarket) return _costStructure.GetCostsForBackMarketOrder(salesPrice);
            if (salesChannel == SalesChannel.ebay) return _costStructure.GetCostsForEbayOrder(salesPrice);
            if (salesChannel == SalesChannel.kaufland) return _costStructure.GetCostsForKauflandOrder(salesPrice);
            return 0;
        }
    }
}
