/*
 * Lists Apple model, storage and grade combinations and collects the orderlines sold for one
 * combination so that ReportingProcessor can compute their performance. GetAllCombinations builds
 * the candidates from ModelCatalog, ProductStorage and the grade enum. GetPerformance stores the
 * chosen combination in a field; GetRelatedOrderlines reads that field to query the database, and
 * the rows go to the processor together with the optional start date. SetFromDate must be called
 * before GetPerformance for the date to apply, and the date stays in effect for later calls until
 * it is set to null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EigenbelegToolAlpha.Models.Calculation;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.ConstsAndEnums.ProductDetails.Models;

namespace EigenbelegToolAlpha.Services.IxritorAutotrade
{
    /// <summary>
    /// One candidate combination. Id is a running number handed out by GetAllCombinations, not a
    /// database key.
    /// </summary>
    public class ModelCombination
    {
        public int Id { get; set; }
        public string Model { get; set; }
        public int Storage { get; set; }
        public BuyBackGradeDefinition.Grade Grade { get; set; }

        /// <summary>
        /// Margin as a fraction: 0.10 for Neu, WieNeu, Gut and Sehrgut, 0.20 for Akzeptabel and
        /// Beschaedigt, and 0.10 for any other grade value.
        /// </summary>
        public double TargetMargin
        {
            get
            {
                switch (Grade)
                {
                    case BuyBackGradeDefinition.Grade.Neu:
                    case BuyBackGradeDefinition.Grade.WieNeu:
                    case BuyBackGradeDefinition.Grade.Gut:
                    case BuyBackGradeDefinition.Grade.Sehrgut:
                        return 0.10;
                    case BuyBackGradeDefinition.Grade.Akzeptabel:
                    case BuyBackGradeDefinition.Grade.Beschaedigt:
                        return 0.20;
                    default:
                        return 0.10;
                }
            }
        }
    }

    public class ModelAnalyzer
    {
        private DBManager _dbManager;
        /// <summary>
        /// Set by GetPerformance and read by GetRelatedOrderlines; it stays null until the first
        /// GetPerformance call.
        /// </summary>
        private ModelCombination _modelCombination;
        private ReportingProcessor _reportingProcessor;
        /// <summary>
        /// Optional lower bound on the order ship date. Null leaves the date condition out of the
        /// query; the value is also passed to the processor.
        /// </summary>
        private DateTime? _fromDate;

        public ModelAnalyzer()
        {
            _dbManager = new DBManager();
            _reportingProcessor = new ReportingProcessor();
        }

        // Neue Methode, um das Startdatum zu setzen
        public void SetFromDate(DateTime? fromDate)
        {
            _fromDate = fromDate;
        }

        public List<OrderlinePerformance> GetPerformance(ModelCombination modelCombination)
        {
            _modelCombination = modelCombination;
            // Must run after the assignment above, because the query takes model, storage and
            // grade from _modelCombination.
            List<Orderline> orderlines = GetRelatedOrderlines();
            // Übergabe des fromDate an die Analysemethode
            return _reportingProcessor.GetOrderlinePerformances(orderlines, _fromDate);
        }

        /// <summary>
        /// Ids start at 1 and keep counting across the whole list in catalog order. A model with 3
        /// storage options and G grade values yields 3 × G entries, numbered after those of the
        /// previous model.
        /// </summary>
        public List<ModelCombination> GetAllCombinations()
        {
            var combinations = new List<ModelCombination>();
            int id = 1;
            
            // Nur Apple-Modelle
            var appleModels = ModelCatalog.Models
                .Where(m => m.Brand == "Apple")
                .Select(m => m.Name);

            // The brand match above is exact and case-sensitive, so only models whose Brand is
            // exactly "Apple" are visited.
            foreach (var model in appleModels)
            {
                // A model with no storage entry, or with a null storage list, adds no
                // combinations.
                if(ProductStorage.modelStorageOptions.TryGetValue(model, out var storages) && storages != null)
                {
                    foreach (var storage in storages)
                    {
                        // Enum.GetValues returns the grades in ascending order of their underlying
                        // values, so grades come in the same order within every storage option.
                        foreach (BuyBackGradeDefinition.Grade grade in Enum.GetValues(typeof(BuyBackGradeDefinition.Grade)))
                        {
                            combinations.Add(new ModelCombination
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
            return combinations;
        }

        private List<Orderline> GetRelatedOrderlines()
        {
            // Falls _fromDate gesetzt ist, wird eine zusätzliche Bedingung in den WHERE-Teil eingefügt
            string dateCondition = _fromDate.HasValue ? $"AND ord.DateShipped >= '{_fromDate.Value:yyyy-MM-dd}'" : "";
            // Every backslash and single quote in the model name is doubled before the name goes
            // inside the quoted literal below. A null model interpolates as an empty string.
            string safeModel = _modelCombination.Model?.Replace("\\", "\\\\").Replace("'", "''");

            // Inner joins keep only orderlines that have a device, a buyback record with the
            // device's TransactionId, and an order. The grade is compared by its enum name,
            // storage as a bare number, and the optional ship date as a yyyy-MM-dd string. The
            // backticks quote the name Order.
            string query = $@"
                SELECT o.* 
                FROM Orderline o
                INNER JOIN Device d ON o.DeviceId = d.Id
                INNER JOIN BuyBackOrderOwnSystem b ON d.TransactionId = b.TransactionId
                INNER JOIN `Order` ord ON o.OrderId = ord.Id
                WHERE d.Model = '{safeModel}'
                AND d.Storage = {_modelCombination.Storage}
                AND b.BuyBackGrade = '{_modelCombination.Grade}'
                {dateCondition}";

            // Each row becomes one Orderline. Field<int> and Field<double> throw when a column
            // holds DBNull or a value of a different type.
            var dataTable = _dbManager.GetDataTable(query);
            var orderlines = new List<Orderline>();
            foreach (System.Data.DataRow row in dataTable.Rows)
            {
                orderlines.Add(new Orderline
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
            // Empty when no rows match the combination.
            return orderlines;
        }
    }
}
