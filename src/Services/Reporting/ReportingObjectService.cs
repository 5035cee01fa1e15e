/*
 * Stores records of the monthly report, one table row per record. Every method forwards to the
 * same CreateReportRecord of a ReportingObjectDataService, which picks the table from the record's
 * class. Single-object methods write one row, while list methods write one row per element in list
 * order. No method reads back or checks for an earlier run of the same month, so calling the set
 * twice duplicates the rows.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Models.Reporting;
using EigenbelegToolAlpha.Models.Reporting.Services;
using EigenbelegToolAlpha.Objects.Reporting;
using EigenbelegToolAlpha.Objects.Reporting.Costs;
using EigenbelegToolAlpha.Objects.Reporting.HR;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.Reporting
{
    /// <summary>
    /// Stores the monthly report records, one row per record in the table named after its class.
    /// Nothing prevents a second run for the same month from adding the rows again.
    /// </summary>
    public class ReportingObjectService
    {
        /// <summary>
        /// One data service serves all record types, so every table is reached through the
        /// DBManager passed to the constructor.
        /// </summary>
        private readonly ReportingObjectDataService _reportingObjectDataService;

        public ReportingObjectService(DBManager dbManager)
        {
            // Only the data service keeps the DBManager; this class holds no other state.
            _reportingObjectDataService = new ReportingObjectDataService(dbManager);
        }

        /// <summary>
        /// Writes exactly one row; the Sourcing fields go to the table named after the class.
        /// </summary>
        public void CreateSourcing(Sourcing sourcing) => _reportingObjectDataService.CreateReportRecord(sourcing);

        /// <summary>
        /// Named Add rather than Create, yet it works like every other method here.
        /// </summary>
        public void AddRevenueStream(RevenueStream revenueStream) => _reportingObjectDataService.CreateReportRecord(revenueStream);

        public void CreateProfitStream(ProfitStream profitStream) => _reportingObjectDataService.CreateReportRecord(profitStream);

        public void CreateMargin(Margin margin) => _reportingObjectDataService.CreateReportRecord(margin);

        public void CreateDebtCapital(DebtCapital debtCapital) => _reportingObjectDataService.CreateReportRecord(debtCapital);

        public void CreateDeviceSoldProfitCost(DeviceSoldProfitCost deviceSoldProfitCost) => _reportingObjectDataService.CreateReportRecord(deviceSoldProfitCost);

        public void CreateRepairFinishedDevice(RepairFinishedDevice repairFinishedDevice) => _reportingObjectDataService.CreateReportRecord(repairFinishedDevice);

        public void CreateStoragedDevices(StoragedDevices storagedDevices) => _reportingObjectDataService.CreateReportRecord(storagedDevices);

        public void CreateRelationProfitRevenue(RelationProfitRevenue relationProfitRevenue) => _reportingObjectDataService.CreateReportRecord(relationProfitRevenue);

        public void CreateRelationReimbursementsRevenue(RelationReimbursementsRevenue relation) => _reportingObjectDataService.CreateReportRecord(relation);

        /// <summary>
        /// Used for every cost category; each entry carries its own Category.
        /// </summary>
        public void CreateCostsDigitalTools(List<CostEntry> costEntries) => costEntries.ForEach(_reportingObjectDataService.CreateReportRecord);

        /// <summary>
        /// An empty list writes nothing; if one write throws, ForEach stops there and the rows
        /// already written stay in the table.
        /// </summary>
        public void CreateBusinessRevenueStream(List<BusinessRevenueStream> data) => data.ForEach(_reportingObjectDataService.CreateReportRecord);

        /// <summary>
        /// Writes one row per call; a second call for the same month adds another row rather than
        /// replacing the first.
        /// </summary>
        public void CreateTotalProfit(TotalProfit data) => _reportingObjectDataService.CreateReportRecord(data);

        /// <summary>
        /// One row per acquisition channel entry, in list order.
        /// </summary>
        public void CreateOrderVolumeAcquisitionChannel(List<MonthlyReport_Services_OrderVolumeAcquisitionChannel> data) => data.ForEach(_reportingObjectDataService.CreateReportRecord);

        /// <summary>
        /// The Services report records below each go to their own table, named after their long
        /// class names.
        /// </summary>
        public void CreateAvgSalesAndProfit(MonthlyReport_Services_AvgSalesAndProfit data) => _reportingObjectDataService.CreateReportRecord(data);

        public void CreateServicesMargin(MonthlyReport_Services_Margin data) => _reportingObjectDataService.CreateReportRecord(data);

        /// <summary>
        /// Last record of the set; like the others it writes one row per call, with no check for an
        /// existing one.
        /// </summary>
        public void CreateProfitVsSales(MonthlyReport_Services_ProfitVsSales data) => _reportingObjectDataService.CreateReportRecord(data);
    }
}
