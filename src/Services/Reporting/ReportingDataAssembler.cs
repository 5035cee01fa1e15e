/*
 * Builds monthly reporting records from database counts for the period held in _context. Each
 * public method runs COUNT queries, one per user in MainUserConsts.possibleUsers or one per entry
 * in SourcingChannel.all, or else a single grouped query. The results are wrapped, together with
 * the context's Year and Month, into reporting objects for the caller to pass on. _context must
 * hold the period before any public method runs, since every query reads its StartDate and
 * EndDate. Those dates are written into the SQL as yyyy-MM-dd strings.
 */
using EigenbelegToolAlpha.Models.Reporting;
using EigenbelegToolAlpha.Objects.Reporting.HR;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using EigenbelegToolAlpha.Objects.Reporting;

using EigenbelegToolAlpha.Consts;
using EigenbelegToolAlpha.Services.Analytics.Reporting;
using EigenbelegToolAlpha.Services.bg_workers;
using EigenbelegToolAlpha.ConstsAndEnums;
using Syncfusion.Data;
using EigenbelegToolAlpha.Services.Calculations;
using EigenbelegToolAlpha.Consts.Reporting;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services.Reporting
{
    public class ReportingDataAssembler
    {
        private Analytics.Reporting.ReportingContext _context;
        private readonly BankCostCategorizer _costCategorizer;
        private readonly ReturnService _returnService;
        private readonly DBManager _dbManager;

        public ReportingDataAssembler( )
        {
            _dbManager = new DBManager();
            _costCategorizer = new BankCostCategorizer();
            _returnService = new ReturnService(_dbManager);
        }




        /// <summary>
        /// Sums ExternalCosts of returns created in the given context's month and year, using the
        /// context parameter rather than _context. Every return is loaded and then filtered in
        /// memory, and the sum is 0 when none match.
        /// </summary>
        private double CalculateReturnRectification(Analytics.Reporting.ReportingContext context)
        {
            var returns = _returnService.GetAllReturnsAsList("", "");

            var externalCosts = returns.Where(r => r.DateCreatead.Month == context.Month           //Month Id
                                    && r.DateCreatead.Year == context.Year).Sum(r => r.ExternalCosts);

            return externalCosts;
        }
        /// <summary>
        /// Builds one entry per user, counting RepairOrderHistory events in state Tested that this
        /// user made within the period. A user with no matching events still gets an entry.
        /// </summary>
        public List<StoragedDevices> GetStoragedDevicesObjects()
        { 
            var result = new List<StoragedDevices>();
            foreach (var user in MainUserConsts.possibleUsers)
            {
                string query = "SELECT COUNT(*) AS event_count FROM `RepairOrderHistory` " +
                    $"WHERE `Event` = '{RepairStates.Tested}' AND `MadeByUser` = '{user}' " +
                    $"AND `Time` >= '{_context.StartDate:yyyy-MM-dd}' AND `Time` <= '{_context.EndDate:yyyy-MM-dd}'";
                
                int eventCount = _dbManager.CountQuery(query);

                StoragedDevices storagedDevices = new StoragedDevices()
                {
                    Year= _context.Year ,
                    Month = _context.Month,
                    user = user,
                    Count = eventCount
                };
                result.Add(storagedDevices);
            }
            return result;
        }
        /// <summary>
        /// Same shape as GetStoragedDevicesObjects, but counts events in state Finished.
        /// </summary>
        public List<RepairFinishedDevice> GetRepairFinishedObjects()
        {
            var result = new List<RepairFinishedDevice>();
            foreach (var user in MainUserConsts.possibleUsers)
            {
                string query = "SELECT COUNT(*) AS row_count FROM `RepairOrderHistory` " +
                    $"WHERE `Event` = '{RepairStates.Finished}' AND `MadeByUser` = '{user}' " +
                    $"AND `Time` >= '{_context.StartDate:yyyy-MM-dd}' AND `Time` <= '{_context.EndDate:yyyy-MM-dd}'";

                int eventCount = _dbManager.CountQuery(query);

                RepairFinishedDevice repairFinishedDevice = new RepairFinishedDevice()
                {
                    Year = _context.Year,
                    Month = _context.Month,
                    user = user,
                    Count = eventCount
                };
                result.Add(repairFinishedDevice);
            }
            return result;
        }
        /// <summary>
        /// Counts returns created in the period and relates that count to the soldDevices figure
        /// given by the caller.
        /// </summary>
        public RelationReimbursementsRevenue GetRelationReimbursementsRevenue(int soldDevices)
        {
            // Query to count returns within the context's date range
            string query = "SELECT COUNT(*) AS line_count FROM `Return` " +
                $"WHERE `DateCreated` BETWEEN '{_context.StartDate:yyyy-MM-dd}' " +
                $"AND '{_context.EndDate:yyyy-MM-dd}'";

            int returnCount = _dbManager.CountQuery(query);
            // Percentage rounded to two decimals: 3 returns against 120 sold gives 2.5. A zero or
            // negative soldDevices gives 0 instead of dividing.
            double reimbursementRate = soldDevices > 0 ? Math.Round((double)returnCount / soldDevices * 100, 2) : 0;

            var relation = new RelationReimbursementsRevenue()
            {
                Year = _context.Year,
                Month = _context.Month,
                DevicesSold = soldDevices,
                DevicesReturned = returnCount,
                ReimbursementRate = reimbursementRate
            };

            return relation;
        }
        /// <summary>
        /// One entry per sourcing channel. It counts order lines shipped in the period whose device
        /// was bought through that channel: Orderline joins Order for the ship date, and Device
        /// then Transaction for the channel.
        /// </summary>
        public List<Sourcing> GetSourcingObjects()
        {
            var result = new List<Sourcing>();
            foreach (var channel in SourcingChannel.all)
            {
                // Contexual SQL querie to count lines of sold devices while using the SourcingChannel
                string query = "SELECT COUNT(*) AS line_count " +
                "FROM `Orderline` ol " +
                "INNER JOIN `Order` o ON ol.OrderId = o.Id " +
                "INNER JOIN `Device` dv ON ol.DeviceId = dv.Id " +
                "INNER JOIN `Transaction` t ON dv.TransactionId = t.Id " +
                "WHERE t.SourcingChannel = '" + channel + "' " +
                "AND o.DateShipped >= '" + _context.StartDate.ToString("yyyy-MM-dd") + "' " +
                "AND o.DateShipped <= '" + _context.EndDate.ToString("yyyy-MM-dd") + "'";
                int lineCount = _dbManager.CountQuery(query);

                Sourcing sourcing = new Sourcing()
                {
                    Year= _context.Year,
                    Month = _context.Month,
                    SourcingChannel = channel,
                    PurchasedDevices = lineCount
                };

                result.Add(sourcing);
            }
            return result;
        }
        public List<Models.Reporting.Services.MonthlyReport_Services_OrderVolumeAcquisitionChannel> GetOrderVolumeAcquisitionChannel()
        {
            var results = new List<Models.Reporting.Services.MonthlyReport_Services_OrderVolumeAcquisitionChannel>();

            // Groups finalized service orders by year, month and acquisition channel, so a period
            // that crosses a month boundary yields separate rows per month. NULL channels are
            // already excluded in SQL.
            string query = $@"
                SELECT 
                    YEAR(DateFinalized) AS Year,
                    MONTH(DateFinalized) AS Month,
                    CustomerAcquisitionChannel,
                    COUNT(*) AS Count
                FROM ServiceOrder
                WHERE DateFinalized >= '{_context.StartDate:yyyy-MM-dd}' 
                  AND DateFinalized <= '{_context.EndDate:yyyy-MM-dd}'
                  AND CustomerAcquisitionChannel IS NOT NULL
                GROUP BY Year, Month, CustomerAcquisitionChannel";

            var dt = _dbManager.GetDataTable(query);

            foreach (System.Data.DataRow row in dt.Rows)
            {
                string channel = row["CustomerAcquisitionChannel"].ToString();

                // Validere über deine Consts-Klasse
                if (POSAcquisitionChannel.PossibleValues.Contains(channel))
                {
                    results.Add(new Models.Reporting.Services.MonthlyReport_Services_OrderVolumeAcquisitionChannel()
                    {
                        Year = Convert.ToInt32(row["Year"]),
                        Month = Convert.ToInt32(row["Month"]),
                        AcquisitionChannel = channel,
                        Count = Convert.ToInt32(row["Count"])
                    });
                }
            }

            return results;
        }
    }
}
