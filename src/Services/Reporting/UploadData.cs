/*
 * Gathers a month's reporting figures from database queries and sales totals, then stores the
 * revenue figures through the reporting service. Main records the year, month and date range in
 * properties that every collector method reads, so Main must set them before any collector runs.
 * Each collector either queries through the shared DBManager or reads totals from the
 * SalesOrderProcessor, and stamps its results with Year and Month. The revenue, sourcing, repair
 * and stored-device collectors loop over a constant list of channels or users and issue one query
 * per entry, so they return one object per entry. Each resulting RevenueStream is then handed to
 * the reporting service.
 */
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.Reporting;
using EigenbelegToolAlpha.Objects.Reporting.HR;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.ConstsAndEnums.Reporting;
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace EigenbelegToolAlpha.Services.Reporting
{
    /// <summary>
    /// Holds the reporting period and the helpers that the collector methods share, so one instance
    /// collects the data for one period at a time.
    /// </summary>
    public class UploadData
    {
        /// <summary>
        /// Year and Month are copied onto every reporting object built here, while startDate and
        /// endDate bound the shipped-date filters in the queries.
        /// </summary>
        public int Year { get; set; }
        public int Month { get; set; }
        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }

        /// <summary>
        /// Built in the constructor with the same DBManager instance that the collector queries
        /// use, so writes and reads go through one manager.
        /// </summary>
        private ReportingObjectService reportingObjectService;
        private DBManager dBManager = new DBManager();
        private SalesOrderProcessor salesOrderProcessor = new SalesOrderProcessor();

        public UploadData()
        {
            reportingObjectService = new ReportingObjectService(dBManager);
        }

        /// <summary>
        /// Sets the period properties first, because every collector method reads them when it
        /// builds its objects and its queries.
        /// </summary>
        public void Main(int year, int month, DateTime startDate, DateTime endDate)
        {
            Year = year;
            Month = month;
            this.startDate = startDate;
            this.endDate = endDate;

            //Data preparation from the database
            var RevenueStreamObjectList = GetRevenueStreamObjects(); // Revenue per sales channel
            var sourcingOjectList = GetSourcingObjects(); // Sourcing per sourcing channel
            var profitRevenueObject = GetRelationProfitRevenue(); // ration profit and revenue
            var profitStreamObjectList = GetProfitStreams(); //profit per profit step
            var margin = GetMargin(); //margin, devision of profit and revenue
            var debtCapitalList = GetDebtCapitalObjects(); // debt capital per institute
            var deviceSoldProfitCostList = GetDeviceSoldProfitCostObjects(); //device sold profit and cost
            var repairFinishedList = GetRepairFinishedObjects(); //repaired devices
            var storagedDevicesList = GetStoragedDevicesObjects(); //storaged devices for HR Object

            // Each revenue stream object is passed to the reporting service in the order of
            // SalesChannel.all.
            foreach (var item in RevenueStreamObjectList)
            {
                reportingObjectService.AddRevenueStream(item);
            }
        }

        /// <summary>
        /// Builds one StoragedDevices object per user in MainUserConsts.possibleUsers, with Count
        /// set to the number of history rows whose event is the received repair state and that this
        /// user made.
        /// </summary>
        private List<StoragedDevices> GetStoragedDevicesObjects()
        {
            List<StoragedDevices> objectList = new List<StoragedDevices>();

            foreach (var item in MainUserConsts.possibleUsers)
            {
                // The state value and the user name are inserted into the quoted SQL string as
                // they stand.
                string query = "SELECT COUNT(*) AS event_count FROM `RepairOrderHistory` WHERE `Event` = '" + RepairStates.received + "' AND `MadeByUser` = '" + item + "';";
                int counter = dBManager.CountQuery(query);


                var storagedDevices = new StoragedDevices()
                {
                    Year = Year,
                    Month = Month,
                    user = item,
                    Count = counter
                };

                objectList.Add(storagedDevices);

            }

            return objectList;
        }

        /// <summary>
        /// Follows the same pattern as the stored-device count, but it counts history rows whose
        /// event is the onSale repair state, giving one object per user.
        /// </summary>
        private List<RepairFinishedDevice> GetRepairFinishedObjects()
        {
            List<RepairFinishedDevice> objectList = new List<RepairFinishedDevice>();

            foreach (var item in MainUserConsts.possibleUsers)
            {
                string query = "SELECT COUNT(*) AS event_count FROM `RepairOrderHistory` WHERE `Event` = '" + RepairStates.onSale + "' AND `MadeByUser` = '" + item + "';";
                int counter = dBManager.CountQuery(query);

                var repairFinishedObject = new RepairFinishedDevice()
                {
                    Year = Year,
                    Month = Month,
                    user = item,
                    Count = counter
                };

                objectList.Add(repairFinishedObject);
            }

            return objectList;
        }


        /// <summary>
        /// Creates one DebtCapital entry per value in InstituesDebtCapital.allValues, with
        /// BorrowedAmount taken from the local sum.
        /// </summary>
        private List<DebtCapital> GetDebtCapitalObjects()
        {
            List<DebtCapital> objectList = new List<DebtCapital>();
            
            foreach (var item in InstituesDebtCapital.allValues)
            {
                double sum = 0;
                var debtCapitalObject = new DebtCapital()
                {
                    Month = Month,
                    Year = Year,
                    Institute = item,
                    BorrowedAmount = sum,
                };
                objectList.Add(debtCapitalObject);
            }
            return objectList;
    
        }

        //Calulation of profit / revenue
        private Margin GetMargin()
        {
            // Value is the processor's profit total divided by its revenue total; for example, 300
            // profit on 1200 revenue gives 0.25.
            var newMargin = new Margin()
            {
                Year = Year,
                Month = Month,
                Value = salesOrderProcessor.ProfitTotal / salesOrderProcessor.RevenueTotal
            };

            return newMargin;
        }

        /// <summary>
        /// Returns exactly two streams, first the b2cTrading entry with the processor's whole
        /// profit total and then the repair entry with a profit of 0.
        /// </summary>
        private List<ProfitStream> GetProfitStreams()
        {
            List<ProfitStream> objectList = new List<ProfitStream>();

            var profitObject = new ProfitStream()
            {
                Year = Year,
                Month = Month,
                ProfitSource = ProfitStreams.b2cTrading,
                Profit = salesOrderProcessor.ProfitTotal
            };

            var repairProfitObject = new ProfitStream()
            {
                Year = Year,
                Month = Month,
                ProfitSource = ProfitStreams.repair,
                Profit = 0
            };

            objectList.Add(profitObject);
            objectList.Add(repairProfitObject);

            return objectList;
        }

        private RelationProfitRevenue GetRelationProfitRevenue()
        {
            // Stores profit and revenue side by side without dividing them, unlike GetMargin.
            RelationProfitRevenue profitReveneue = new RelationProfitRevenue()
            {
                Year = Year,
                Month = Month,
                Profit = salesOrderProcessor.ProfitTotal,
                Revenue = salesOrderProcessor.RevenueTotal
            };

            return profitReveneue;
        }

        /// <summary>
        /// ReimbursementRate is revenue divided by the local reimbursements value, rounded to two
        /// decimal places.
        /// </summary>
        private RelationReimbursementsRevenue GetRelationReimbursementsRevenue()
        {
            double revenue = salesOrderProcessor.RevenueTotal;
            double reimbursements = 0;

            return new RelationReimbursementsRevenue()
            {
                Year = Year,
                Month = Month,
                Reimbursements = reimbursements,
                Revenue = revenue, 
                ReimbursementRate = Math.Round(revenue/reimbursements,2)
            };
        }


        /// <summary>
        /// For each sales channel, the revenue is the sum of order-line prices on orders of that
        /// channel shipped between startDate and endDate, with both bounds included.
        /// </summary>
        private List<RevenueStream> GetRevenueStreamObjects()
        {
            List<RevenueStream> objectList = new List<RevenueStream>();

            // Iterate through each configured sales channel
            foreach (var item in SalesChannel.all) 
            {
                //SQL Query To get Revenue per sales channel.
                string query = "SELECT SUM(ol.Price) AS total_sum "+
                               "FROM `Orderline` ol INNER JOIN `Order` o ON ol.OrderId = o.Id "+
                				"WHERE o.SalesChannel = '" + item + "' "+
                                "AND o.DateShipped >= '" + startDate.ToString("yyyy-MM-dd") + "' "+
                                "AND o.DateShipped <= '" + endDate.ToString("yyyy-MM-dd") + "'";
                
                // The sum is rounded to two decimals before it is stored; for example, 1234.567
                // becomes 1234.57.
                double sum = dBManager.SelectSum(query);
                var revenueObject = new RevenueStream()
                {
                    Year = Year,
                    Month = Month,
                    SalesChannel = item,
                    Revenue = Math.Round(sum, 2)
                };
                objectList.Add(revenueObject);
            }

            return objectList;
        }


        /// <summary>
        /// Counts, for each sourcing channel, the order lines whose device comes from a transaction
        /// with that sourcing value, by joining Orderline to Device and then to Transaction.
        /// </summary>
        private List<Sourcing> GetSourcingObjects()
        {
            List<Sourcing> objectList = new List<Sourcing>();
            
            foreach (var item in SourcingChannel.all)
            {
                string query = "SELECT COUNT(*) AS line_count " +
                                "FROM `Orderline` ol " +
                                "INNER JOIN `Device` dv ON ol.DeviceId = dv.Id " +
                                "INNER JOIN `Transaction` t ON dv.TransactionId = t.Id " +
                                "WHERE t.Sourcing = '" + item + "';";
                int counter = dBManager.CountQuery(query);
                var sourceObject = new Sourcing()
                {
                    Year = Year,
                    Month = Month,
                    SourcingChannel = item,
                    PurchasedDevices = counter
                };
                objectList.Add(sourceObject);
            }

            return objectList;
        }
        private List<DeviceSoldProfitCost> GetDeviceSoldProfitCostObjects()
        {
            List<DeviceSoldProfitCost> objectList = new List<DeviceSoldProfitCost>();

            // Unlike the other queries, this one passes the date bounds as MySqlParameter values
            // instead of building them into the SQL text.
            string query = "SELECT COUNT(*) AS row_count FROM `Orderline` ol INNER JOIN `Order` o ON ol.OrderId = o.Id " +
                           "WHERE o.DateShipped >= @start AND o.DateShipped <= @end";

            // Only the date part of startDate and endDate is sent, so both bounds compare as
            // midnight of their day.
            int counter = dBManager.CountQuery(query, new MySqlParameter("@start", startDate.Date), new MySqlParameter("@end", endDate.Date));

            // Per-device figures divide the processor totals by the number of shipped order lines,
            // and the counter check turns an empty period into 0 instead of a division by zero;
            // for example, 1000 profit over 40 lines gives 25.
            double profitPerDevice = counter > 0 ? salesOrderProcessor.ProfitTotal / counter : 0;
            double costPerDevice = counter > 0 ? salesOrderProcessor.MonthlyCosts / counter : 0;

            var newObject = new DeviceSoldProfitCost()
            {
                Year = Year,
                Month = Month,
                SoldDevices = counter,
                CostsPerDevice = costPerDevice,
                ProfitPerDevice = profitPerDevice
            };

            // The list always holds this single summary object.
            objectList.Add(newObject);

            return objectList;
        
        }
    }
}
