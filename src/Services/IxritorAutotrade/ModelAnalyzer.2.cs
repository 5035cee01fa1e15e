/*
 * Builds every phone model, storage and grade combination from the catalog tables and reports how
 * the resold order lines of one combination performed. GetPerformance stores the combination in a
 * field. GetRelatedOrderlines reads that field and the optional date from SetFromDate to select
 * matching order lines, and ReportingProcessor turns them into per-line results, which
 * GetAverageMarginForCombination averages. Because the combination and date live in instance
 * fields, overlapping calls on one instance would read each other's values.
 * MergeOldBuyBackOrderOwnSystems is a separate path that copies grades from a second database into
 * new buy-back records for one customer's transactions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EigenbelegToolAlpha.Calculation;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.ConstsAndEnums.ProductDetails.Models;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Models.Calculation;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.Services.PayLaterMigration;
using MySql.Data.MySqlClient;
using static EigenbelegToolAlpha.ConstsAndEnums.BuyBackGradeDefinition;

namespace EigenbelegToolAlpha.Services.IxritorAutotrade
{
    public class ModelCombination
    {
        public int Id { get; set; }
        public string Model { get; set; }
        public int Storage { get; set; }
        public BuyBackGradeDefinition.Grade Grade { get; set; }
        /// <summary>
        /// Grades A to D, and any grade not listed, give 0.1; only E and F give 0.2.
        /// </summary>
        public double TargetMargin
        {
            get
            {
                return Grade switch
                {
                    BuyBackGradeDefinition.Grade.A or
                    BuyBackGradeDefinition.Grade.B or
                    BuyBackGradeDefinition.Grade.C or
                    BuyBackGradeDefinition.Grade.D => 0.1,

                    BuyBackGradeDefinition.Grade.E or
                    BuyBackGradeDefinition.Grade.F => 0.2,

                    _ => 0.1
                };
            }
        }
    }

    public class ModelAnalyzer
    {
        private DBManager _dbManager;
        private ModelCombination _modelCombination;
        private BuyBackOrderService _buyBackOrderService;
        private TransactionService _transactionService;
        private ReportingProcessor _reportingProcessor;
        private DateTime? _fromDate;


        public ModelAnalyzer()
        {
            _dbManager = new DBManager();
            _buyBackOrderService = new BuyBackOrderService(_dbManager);
            _transactionService = new TransactionService(_dbManager);
            _reportingProcessor = new ReportingProcessor();
        }

        public void SetFromDate(DateTime? fromDate)
        {
            _fromDate = fromDate;
        }

        /// <summary>
        /// Sets _modelCombination before querying, because GetRelatedOrderlines takes its filter
        /// from that field rather than from a parameter.
        /// </summary>
        public List<OrderlinePerformance> GetPerformance(ModelCombination modelCombination)
        {
            _modelCombination = modelCombination;
            var relatedOrderlines = GetRelatedOrderlines();
            return _reportingProcessor.GetOrderlinePerformances(relatedOrderlines);
        }

        public List<ModelCombination> GetAllCombinations()
        {
            var result = new List<ModelCombination>();
            int id = 1;

            // Models with no storage entry or a null list are skipped. Ids count up from 1 in
            // catalog iteration order, so they only identify entries within one returned list. A
            // model with 3 storage sizes adds 3 entries for each Grade value.
            foreach (var model in ApplePhoneCatalog.possibleValues)
            {
                if (ProductStorage.modelStorageOptions.TryGetValue(model, out var storageList) && storageList != null)
                {
                    foreach (var storage in storageList)
                    {
                        foreach (BuyBackGradeDefinition.Grade grade in Enum.GetValues(typeof(BuyBackGradeDefinition.Grade)))
                        {
                            result.Add(new ModelCombination
                            {
                                Id = id++,
                                Model = model,
                                Storage = storage,
                                Grade = grade
                            });
                        }
                    }
                }
            }

            return result;
        }

        public double? GetAverageMarginForCombination(ModelCombination combination)
        {
            var performances = GetPerformance(combination);
            // Returns null rather than 0 when there are no sales, so callers can tell missing data
            // from a zero margin. For example, margins of 0.1 and 0.3 average to 0.2.
            if (performances == null || performances.Count == 0)
                return null;
            return performances.Average(p => p.Marge);
        }

        private List<Orderline> GetRelatedOrderlines()
        {
            // Only the date part of _fromDate is written, so its time of day is dropped; with no
            // date set, no shipping filter applies.
            var fromDateClause = _fromDate.HasValue ? $"AND ord.DateShipped >= '{_fromDate.Value:yyyy-MM-dd}'" : "";
            var model = MySqlHelper.EscapeString(_modelCombination.Model ?? string.Empty);
            // A row needs a device, a buy-back record for that device's transaction, and an order.
            // The grade is compared by the enum's name, so BuyBackGrade must hold that exact text.
            var sql = $@"
                SELECT o.* 
                FROM Orderline o
                INNER JOIN Device d ON o.DeviceId = d.Id
                INNER JOIN BuyBackOrderOwnSystem b ON d.TransactionId = b.TransactionId
                INNER JOIN `Order` ord ON o.OrderId = ord.Id
                WHERE d.Model = '{model}'
                AND d.Storage = {_modelCombination.Storage}
                AND b.BuyBackGrade = '{_modelCombination.Grade}'
                {fromDateClause}";

            var dt = _dbManager.GetDataTable(sql);
            var list = new List<Orderline>();
            foreach (DataRow row in dt.Rows)
            {
                // Field<T> does no type conversion and throws on DBNull for int and double, so
                // these columns must hold exactly those types and no nulls.
                list.Add(new Orderline
                {
                    Id = row.Field<int>("Id"),
                    Price = row.Field<double>("Price"),
                    Quantity = row.Field<int>("Quantity"),
                    ProductName = row.Field<string>("ProductName"),
                    SKU = row.Field<string>("SKU"),
                    OrderId = row.Field<int>("OrderId"),
                    DeviceId = row.Field<int>("DeviceId")
                });
            }

            return list;
        }

        public void MergeOldBuyBackOrderOwnSystems()
        {
            var transactions = GetIxritorTransactions();
            foreach (var t in transactions)
            {
                // Transactions without a matching record in the second database are skipped rather
                // than added without a grade.
                var additionalData = GetDataJalvizo(t.Reference);
                if (additionalData == null)
                    continue;
                // The original and counter-offer prices both take the transaction amount, and no
                // reasons are given; only the grade comes from the second database.
                var buyBackOrder = new BuyBackOrderOwnSystem
                {
                    TransactionId = t.Id,
                    BuyBackGrade = additionalData.BuyBackGrade,
                    OriginalPrice = t.Amount,
                    CounterOfferPrice = t.Amount,
                    CounterOfferReasons = "",
                    OrderId = t.Reference
                };
                _buyBackOrderService.AddBuyBackOrder(buyBackOrder);
            }
        }

        private List<Transaction> GetIxritorTransactions()
        {
            // Loads all transactions first, then filters them by customer id in memory.
            return _transactionService.GetAllTransactions(string.Empty)
                .Where(t => t.CustomerId == 8578)
                .ToList();
        }

        private BuyBackOrderOwnSystem GetDataJalvizo(string reference)
        {

            var sql = "SELECT * FROM `BuyBackOrderOwnSystem` WHERE `OrderId` = '" + MySqlHelper.EscapeString(reference ?? string.Empty) + "'";
            // A new DBAccessJalvizo is created for each lookup.
            var jalvizoDbManager = new DBAccessJalvizo();
            var dt = jalvizoDbManager.GetDataTable(sql);
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            // Only the first matching row is read, and the returned record carries just the
            // translated grade; the caller fills in the other fields.
            var row = dt.Rows[0];
            var buyBackOrder = new BuyBackOrderOwnSystem
            {
                BuyBackGrade = GradeCodeTranslation.saleConvertExcel[row.Field<string>("BuyBackGrade")]
            };
            return buyBackOrder;
        }
    }
}
