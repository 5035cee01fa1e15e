/*
 * Collects every output of one reporting run in a single object. Figures that come as several
 * entries are lists, and aggregate figures are single objects. Nothing is initialised here, so
 * each property stays null until the reporting code sets it.
 */
using EigenbelegToolAlpha.Models.Reporting;
using EigenbelegToolAlpha.Models.Reporting.Services;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.Reporting;
using EigenbelegToolAlpha.Objects.Reporting.Costs;
using EigenbelegToolAlpha.Objects.Reporting.HR;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.Analytics.Reporting
{
    public class ReportingResult
    {
        public List<Sourcing> Sourcings { get; set; }
        public List<RevenueStream> RevenueStreams { get; set; }
        public RelationProfitRevenue RelationProfitRevenue { get; set; }
        public List<ProfitStream> ProfitStreams { get; set; }
        public Margin Margin { get; set; }
        public List<DebtCapital> DebtCapitals { get; set; }
        public DeviceSoldProfitCost DeviceSoldProfitCost { get; set; }
        public RelationReimbursementsRevenue RelationReimbursementsRevenue { get; set; }
        public List<RepairFinishedDevice> RepairFinishedDevices { get; set; }
        public List<StoragedDevices> StoragedDevices { get; set; }
        /// <summary>
        /// The five cost lists share the CostEntry type and differ only by category, so code that
        /// totals all costs has to read each list separately.
        /// </summary>
        public List<CostEntry> DigitalCosts { get; set; }
        public List<CostEntry> StaffCosts { get; set; }
        public List<CostEntry> RentCosts { get; set; }
        public List<CostEntry> RestCosts { get; set; }
        public List<CostEntry> ConsumptionGoodsCosts { get; set; }

        // Ab hier Services
        public List<BusinessRevenueStream> BusinessRevenueStreams { get; set; }
        public TotalProfit TotalProfit { get; set; }

        public MonthlyReport_Services_AvgSalesAndProfit Services_AvgSalesAndProfit { get; set; }
        public MonthlyReport_Services_Margin Services_Margin { get; set; }
        public MonthlyReport_Services_ProfitVsSales Services_ProfitVsSales { get; set; }
        public List<MonthlyReport_Services_OrderVolumeAcquisitionChannel> Services_OrderVolume { get; set; }
    }
}
