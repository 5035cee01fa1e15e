/*
 * Builds the figures for one monthly report from the database, the bank cost categorizer, the
 * return service and the static totals on ReportingProcessor. A ReportingContext set through
 * SetContext supplies the year, the month and the StartDate/EndDate range that every getter uses.
 * Count and sum getters build SQL text from that range and run it through one shared DBManager,
 * once per user, sales channel or sourcing channel where they loop. Ratio and profit getters only
 * combine ReportingProcessor totals, so their results depend on what those members hold at call
 * time. Each getter returns new report objects stamped with the context's Year and Month.
 */
using EigenbelegToolAlpha.ConstsAndEnums.Reporting;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.Reporting;
using EigenbelegToolAlpha.Objects.Reporting.Costs;
using EigenbelegToolAlpha.Objects.Reporting.HR;
using EigenbelegToolAlpha.Services.Analytics.Reporting;
using EigenbelegToolAlpha.Services.bg_workers;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using EigenbelegToolAlpha.Consts;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Models.Reporting;
using EigenbelegToolAlpha.Models.Reporting.Services;
using EigenbelegToolAlpha.Objects.Reporting.Costs;

namespace EigenbelegToolAlpha.Services.Reporting
{
    public class ReportingDataAssembler
    {
        /// <summary>
        /// Supplies the cost entries for each named bank category in the current context.
        /// </summary>
        private readonly BankCostCategorizer _costCategorizer;
        private readonly ReturnService _returnService;
        private readonly DBManager _dbManager;
        /// <summary>
        /// Stays null until SetContext runs, so every getter dereferences it and throws
        /// NullReferenceException if it is called first.
        /// </summary>
        private ReportingContext _context;
        public ReportingDataAssembler()
        {
            // One DBManager serves both this class's own queries and the ReturnService built
            // below.
            _dbManager = new DBManager();
            _costCategorizer = new BankCostCategorizer();
            _returnService = new ReturnService(_dbManager);
        }

        /// <summary>
        /// Replaces the period for all later calls; results already returned keep the year and
        /// month they were built with.
        /// </summary>
        public void SetContext(ReportingContext context)
        {
            _context = context;
        }

        public List<CostEntry> GetStaffCosts()
        {
            return _costCategorizer.GetCostEntriesForCategory("Staff Payments", _context);
        }

        public List<CostEntry> GetRentCosts()
        {
            // Rent and broadcast payments are reported together under the rent heading.
            var rent = _costCategorizer.GetCostEntriesForCategory("Rent Payments", _context);
            var broadcast = _costCategorizer.GetCostEntriesForCategory("Broadcast Payments", _context);
            // Appends the broadcast entries to the rent list itself, so the returned list holds
            // both categories.
            rent.AddRange(broadcast);
            return rent;
        }

        public List<CostEntry> GetDigitalCosts()
        {
            return _costCategorizer.GetCostEntriesForCategory("Digital Tools Payments", _context);
        }

        public List<CostEntry> GetConsumptionGoodsCosts()
        {
            return _costCategorizer.GetCostEntriesForCategory("Consumption Payments", _context);
        }
        
        /// <summary>
        /// Adds one computed entry on top of the category entries, so the result has at least one
        /// element even when the category has none.
        /// </summary>
        public List<CostEntry> GetRestCosts()
        {
            var restCostsFromDb = _costCategorizer.GetCostEntriesForCategory("Rest Payments", _context);
            
            // The return costs are not a bank category, so they are added here as an extra rest
            // entry with a fixed name.
            restCostsFromDb.Add(new CostEntry
            {
                Year = _context.Year,
                Month = _context.Month,
                Name = "Retouren Nachbesserungen",
                Amount = CalculateReturnRectification(_context),
                Category = CostCategories.rest
            });
            
            return restCostsFromDb;
        }
        /// <summary>
        /// Loads every return and filters in memory by the context's Month and Year, not by
        /// StartDate/EndDate. Sum over no matching returns gives 0, so the entry is still added
        /// with Amount 0.
        /// </summary>
        private double CalculateReturnRectification(ReportingContext context)
        {
            return _returnService
                .GetAllReturnsAsList("", "")
                .Where(r => r.DateCreatead.Month == context.Month 
                            && r.DateCreatead.Year == context.Year)
                .Sum(r => r.ExternalCosts);
        }

        /// <summary>
        /// Counts, for each user in MainUserConsts.possibleUsers, the Tested events that user
        /// logged between StartDate and EndDate.
        /// </summary>
        public List<StoragedDevices> GetStoragedDevicesObjects()
        {
            var devicesList = new List<StoragedDevices>();

            foreach (var user in MainUserConsts.possibleUsers)
            {
                string query = "SELECT COUNT(*) AS event_count FROM `RepairOrderHistory` " +
                               string.Format("WHERE `Event` = '{0}' AND `MadeByUser` = '{1}' ",
                                   RepairStates.Tested, user) +
                               "AND `Time` >= '" + _context.StartDate.ToString("yyyy-MM-dd") + "' AND `Time` <= '" +
                               _context.EndDate.ToString("yyyy-MM-dd") + "'";

                int count = _dbManager.CountQuery(query);
                // A user with no matching events still gets an entry with Count 0, so the list has
                // one entry per possible user.
                var storage_object = new StoragedDevices
                {
                    Year = _context.Year,
                    Month = _context.Month,
                    user = user,
                    Count = count,
                };
                devicesList.Add(storage_object);
            }
            return devicesList;
        }

        /// <summary>
        /// Same per-user count as GetStoragedDevicesObjects, but for Finished events.
        /// </summary>
        public List<RepairFinishedDevice> GetRepairFinishedObjects()
        {
            var repairFinishedDevices = new List<RepairFinishedDevice>();

            foreach (var user in MainUserConsts.possibleUsers)
            {
                string query = "SELECT COUNT(*) AS row_count FROM `RepairOrderHistory` " +
                               string.Format("WHERE `Event` = '{0}' AND `MadeByUser` = '{1}' ",
                                   RepairStates.Finished, user) +
                               "AND `Time` >= '" + _context.StartDate.ToString("yyyy-MM-dd") + "' AND `Time` <= '" +
                               _context.EndDate.ToString("yyyy-MM-dd") + "'";

                int count = _dbManager.CountQuery(query);
                var repairFinishedDevice = new RepairFinishedDevice
                {
                    Year=_context.Year,
                    Month=_context.Month,
                    user = user,
                    Count = count,
                };
                repairFinishedDevices.Add(repairFinishedDevice);
            }

            return repairFinishedDevices;
        }

        /// <summary>
        /// Returns exactly two streams, trading and repair, taking each profit straight from
        /// ReportingProcessor.
        /// </summary>
        public List<ProfitStream> GetProfitStreams()
        {
            var profitStreams = new List<ProfitStream>();

            var recommerce = new ProfitStream
            {
                Year=_context.Year,
                Month=_context.Month,
                ProfitSource = BusinessSections.b2cTrading,
                Profit = ReportingProcessor.RecommerceProfit
            };
            
            var repair = new ProfitStream()
            {
                Year=_context.Year,
                Month=_context.Month,
                ProfitSource = BusinessSections.repair,
                Profit=ReportingProcessor.IxritorServicesProfit
            };
            
            profitStreams.Add(recommerce);
            profitStreams.Add(repair);
            
            return profitStreams;
        }

        /// <summary>
        /// Pairs the trading profit with the trading revenue for the same period, with no rounding.
        /// </summary>
        public RelationProfitRevenue GetRelationProfitRevenue()
        {
            return new RelationProfitRevenue
            {
                Year=_context.Year,
                Month=_context.Month,
                Profit=ReportingProcessor.RecommerceProfit,
                Revenue=ReportingProcessor.RecommerceRevenue
            };
        }

        /// <summary>
        /// Counts returns created within the range, with BETWEEN including both end dates, and sets
        /// that count against the sold devices passed in.
        /// </summary>
        public RelationReimbursementsRevenue GetRelationReimbursementsRevenue(int soldDevices)
        {
            string query = "SELECT COUNT(*) AS line_count FROM `Return` " +
                           string.Format("WHERE `DateCreated` BETWEEN '{0:yyyy-MM-dd}' ", _context.StartDate) +
                           string.Format("AND '{0:yyyy-MM-dd}'", _context.EndDate);
            int numberOfReturns = _dbManager.CountQuery(query);
            
            // Percentage rounded to two places, e.g. 3 returns and 120 sold give 3 / 120 * 100 =
            // 2.5. With no sales the rate is set to 0 and the division is skipped.
            double returnRate = soldDevices > 0 ? Math.Round((double)numberOfReturns  / soldDevices *100,2) : 0;

            var relation = new RelationReimbursementsRevenue()
            {
                Year=_context.Year,
                Month=_context.Month,
                DevicesSold=soldDevices,
                DevicesReturned=numberOfReturns,
                ReimbursementRate=returnRate
            };
            
            return relation;
        }

        public Margin GetMargin()
        {
            // The cast makes the division floating point, e.g. profit 2000 and revenue 10000 give
            // 20, stored without rounding.
            double margin = (double)ReportingProcessor.RecommerceProfit / ReportingProcessor.RecommerceRevenue *100;
            return new Margin
            {
                Year=_context.Year,
                Month=_context.Month,
                Value=margin,
            };
        }

        public List<RevenueStream> GetRevenueStreamObjects()
        {
            var revenueStreams = new List<RevenueStream>();

            foreach (var salesChannel in SalesChannel.all)
            {
                // Query to calculate the total sum of prices (ol.Price) for the specified sales channel
                string getTotalSumQuery = string.Format(@"
                    SELECT SUM(ol.Price) AS total_sum
                    FROM `Orderline` ol
                    INNER JOIN `Order` o ON ol.OrderId = o.Id
                    INNER JOIN `Device` d ON d.Id = ol.DeviceId
                    WHERE o.SalesChannel = '{0}'
                    AND o.DateShipped >= '{1:yyyy-MM-dd}'
                    AND o.DateShipped <= '{2:yyyy-MM-dd}'
                    AND ol.Id = d.FirstOrderLineId;",
                    salesChannel, _context.StartDate, _context.EndDate);

                // Sum of ol.Price for the specified sales channel
                double revenue = _dbManager.SelectSum(getTotalSumQuery);

                // Create a new RevenueStream object
                var revenueStreamObject = new RevenueStream
                {
                    Year=_context.Year,
                    Month=_context.Month,
                    SalesChannel = salesChannel,
                    Revenue = Math.Round(revenue,2),
                };

                // Add the result to the list
                revenueStreams.Add(revenueStreamObject);
            }

            // Return the list containing statistics for all sales channels
            return revenueStreams;
        }

        /// <summary>
        /// For each sourcing channel, counts order lines shipped within the range whose device came
        /// in through a transaction on that channel.
        /// </summary>
        public List<Sourcing> GetSourcingObjects()
        {
            var sourcingObjects = new List<Sourcing>();

            foreach (var sourcingChannel in SourcingChannel.all)
            {
                string query = @"SELECT COUNT(*) AS line_count FROM `Orderline` ol INNER JOIN `Order` o ON ol.OrderId = o.Id INNER JOIN `Device` dv ON ol.DeviceId = dv.Id INNER JOIN `Transaction` t ON dv.TransactionId = t.Id WHERE t.SourcingChannel = '" + sourcingChannel +
                               "' AND o.DateShipped >= '" + _context.StartDate.ToString("yyyy-MM-dd") + "' AND o.DateShipped <= '" + _context.EndDate.ToString("yyyy-MM-dd") + "'";

                int purchasedDevices = _dbManager.CountQuery(query);

                var sourcingObject = new Sourcing
                {
                    Year = _context.Year,
                    Month = _context.Month,
                    SourcingChannel = sourcingChannel,
                    PurchasedDevices = purchasedDevices
                };

                sourcingObjects.Add(sourcingObject);
            }

            return sourcingObjects;

        }

        /// <summary>
        /// Spreads the trading profit and the monthly costs over the order lines shipped within the
        /// range. E.g. 150 lines, profit 3000 and costs 4500 give 20 profit and 30 costs per
        /// device.
        /// </summary>
        public DeviceSoldProfitCost GetDeviceSoldProfitCostObjects()
        {
            string query =
                "SELECT COUNT(*) AS row_count FROM `Orderline` ol INNER JOIN `Order` o ON ol.OrderId = o.Id WHERE o.DateShipped >= '" +
                _context.StartDate.ToString("yyyy-MM-dd") + "' AND o.DateShipped <= '" +
                _context.EndDate.ToString("yyyy-MM-dd") + "'";

            int soldDevices = _dbManager.CountQuery(query);

            // Both per-device values fall back to 0 when nothing shipped, which skips the
            // division.
            double profit = soldDevices > 0 ? ReportingProcessor.RecommerceProfit / soldDevices : 0;
            double costPerDevice = soldDevices > 0 ? ReportingProcessor.MonthlyCosts / soldDevices : 0;

            var deviceSoldProfitCostObject = new DeviceSoldProfitCost
            {
                Year=_context.Year,
                Month=_context.Month,
                SoldDevices=soldDevices,
                CostsPerDevice= costPerDevice,
                ProfitPerDevice= profit,
            };
            
            return deviceSoldProfitCostObject;
        }

        /// <summary>
        /// Revenue counterpart of GetProfitStreams: one trading and one repair entry.
        /// </summary>
        public List<BusinessRevenueStream> GetBusinessRevenueStreams()
        {
            var revenueStreams = new List<BusinessRevenueStream>
            {
                new BusinessRevenueStream
                {
                    Year = _context.Year,
                    Month = _context.Month,
                    Stream = BusinessSections.b2cTrading,
                    Value = ReportingProcessor.RecommerceRevenue
                },
                new BusinessRevenueStream
                {
                    Year = _context.Year,
                    Month = _context.Month,
                    Stream = BusinessSections.repair,
                    Value = ReportingProcessor.IxritorServicesRevenue
                }
            };
            return revenueStreams;
        }

        /// <summary>
        /// Adds both profits, then subtracts the monthly costs, e.g. 1200 + 3000 = 4200 before
        /// costs, and 4200 - 3500.456 = 699.544, rounded to 699.54 after.
        /// </summary>
        public TotalProfit GetTotalProfit()
        {
            double profitBeforeCosts = ReportingProcessor.IxritorServicesProfit + ReportingProcessor.RecommerceProfit;
            var profit = new TotalProfit
            {
                Year = _context.Year,
                Month = _context.Month,
                ProfitBeforeCosts = profitBeforeCosts,
                ProfitAfterCosts = Math.Round(profitBeforeCosts - ReportingProcessor.MonthlyCosts, 2)
            };
            return profit;
        }
        
        /// <summary>
        /// Groups finalized service orders by the year and month they were finalized and by
        /// acquisition channel. Rows with no channel are left out by the query.
        /// </summary>
        public List<MonthlyReport_Services_OrderVolumeAcquisitionChannel> GetOrderVolumeAcquisitionChannel()
        {
            var list = new List<MonthlyReport_Services_OrderVolumeAcquisitionChannel>();

            string query = string.Format(
                @"
                SELECT 
                    YEAR(DateFinalized) AS Year,
                    MONTH(DateFinalized) AS Month,
                    CustomerAcquisitionChannel,
                    COUNT(*) AS Count
                FROM ServiceOrder
                WHERE DateFinalized >= '{0:yyyy-MM-dd}' 
                  AND DateFinalized <= '{1:yyyy-MM-dd}'
                  AND CustomerAcquisitionChannel IS NOT NULL
                GROUP BY Year, Month, CustomerAcquisitionChannel",
                _context.StartDate, _context.EndDate
            );

            var table = _dbManager.GetDataTable(query);

            // If the range spans several months, the list holds one row per month and channel,
            // each stamped with its own Year and Month rather than the context's.
            foreach (System.Data.DataRow row in table.Rows)
            {
                string channel = row["CustomerAcquisitionChannel"].ToString();

                // Channels outside POSAcquisitionChannel.PossibleValues are dropped without
                // notice.
                if (Consts.Reporting.POSAcquisitionChannel.PossibleValues.Contains(channel))
                {
                    list.Add(new MonthlyReport_Services_OrderVolumeAcquisitionChannel()
                    {
                        Year = Convert.ToInt32(row["Year"]),
                        Month = Convert.ToInt32(row["Month"]),
                        AcquisitionChannel = channel,
                        Count = Convert.ToInt32(row["Count"])
                    });
                }
            }

            return list;
        }

        /// <summary>
        /// Divides the service revenue and profit by the number of service orders finalized in the
        /// range, e.g. revenue 5000 over 40 orders gives 125. With no orders both averages are 0.
        /// </summary>
        public MonthlyReport_Services_AvgSalesAndProfit GetAvgSalesAndProfitObject()
        {
            string query = string.Format(@"
                SELECT COUNT(*) 
                FROM ServiceOrder 
                WHERE DateFinalized >= '{0:yyyy-MM-dd}' 
                  AND DateFinalized <= '{1:yyyy-MM-dd}'",
                _context.StartDate, _context.EndDate
            );

            int count = _dbManager.CountQuery(query);
            double avgSales = count > 0 ? ReportingProcessor.IxritorServicesRevenue / count : 0;
            double avgProfit = count > 0 ? ReportingProcessor.IxritorServicesProfit / count : 0;

            return new MonthlyReport_Services_AvgSalesAndProfit
            {
                Year = _context.Year,
                Month = _context.Month,
                AvgSales = Math.Round(avgSales, 2),
                AvgProfit = Math.Round(avgProfit, 2)
            };
        }

        /// <summary>
        /// Service profit as a percentage of service revenue, rounded to two places.
        /// </summary>
        public MonthlyReport_Services_Margin GetMarginObject()
        {
            return new MonthlyReport_Services_Margin
            {
                Year = _context.Year,
                Month = _context.Month,
                Value = Math.Round(
                    (ReportingProcessor.IxritorServicesProfit / ReportingProcessor.IxritorServicesRevenue) * 100, 2
                )
            };
        }

        /// <summary>
        /// Profit is rounded to two places, while Sales is passed through unrounded.
        /// </summary>
        public MonthlyReport_Services_ProfitVsSales GetProfitVsSalesObject()
        {
            return new MonthlyReport_Services_ProfitVsSales
            {
                Year = _context.Year,
                Month = _context.Month,
                Sales = ReportingProcessor.IxritorServicesRevenue,
                Profit = Math.Round(ReportingProcessor.IxritorServicesProfit, 2)
            };
        }
    }
}
