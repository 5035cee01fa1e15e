/*
 * Writes finished reporting records through one ReportingObjectService, which uses a single
 * DBManager per uploader. Each method passes its argument on unchanged. List methods either loop
 * and create one record per item, or hand the whole list to a batch method of the service;
 * single-object methods make one create call. Nothing here transforms or validates data, and each
 * method stands alone, so callers choose which figures get written and in what order.
 */
using EigenbelegToolAlpha.Models.Reporting;
using EigenbelegToolAlpha.Models.Reporting.Services;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.Reporting;
using EigenbelegToolAlpha.Objects.Reporting.HR;
using EigenbelegToolAlpha.Objects.Reporting.Costs;
using EigenbelegToolAlpha.Objects.Reporting.Services;
using EigenbelegToolAlpha.Services.Analytics.Reporting;
using EigenbelegToolAlpha.Services.bg_workers;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.Reporting
{
    public class ReportingUploader
    {
        private ReportingObjectService reportingObjectService;
        /// <summary>
        /// Initialized inline so it already exists when the constructor body passes it to the
        /// service.
        /// </summary>
        private DBManager db = new DBManager();

        public ReportingUploader()
        {
            reportingObjectService = new ReportingObjectService(db);
        }



        /// <summary>
        /// Items are passed one call at a time. If a call throws, this loop does not undo the items
        /// already handed to the service.
        /// </summary>
        public void UploadSourcingChannel(List<Objects.Reporting.Sourcing> sourcings)
        {
            foreach (var item in sourcings)
            {
                reportingObjectService.CreateSourcing(item);
            }
        }
        public void UploadRevenueStreams(List<RevenueStream> revenueStreams)
        {
            foreach (var item in revenueStreams)
            {
                reportingObjectService.AddRevenueStream(item);
            }
        }
        public void UploadProfitStreams(List<Objects.Reporting.ProfitStream> profitStreams)
        {
            foreach (var item in profitStreams)
            {
                reportingObjectService.CreateProfitStream(item);
            }
        }
        public void UploadMargin(Margin margin)
        {
            reportingObjectService.CreateMargin(margin);
        }
        public void UploadDebtCapital(List<DebtCapital> debtCapitals)
        {
            // A null list is skipped. The other looping methods enumerate their list directly, so
            // a null list there throws NullReferenceException before any call.
            if (debtCapitals == null)
                return;

            foreach (var item in debtCapitals)
            {
                reportingObjectService.CreateDebtCapital(item);
            }
        }
        public void UploadDeviceSoldProfitCost(DeviceSoldProfitCost deviceSoldProfitCost)
        {
            reportingObjectService.CreateDeviceSoldProfitCost(deviceSoldProfitCost);
        }
        public void UploadRepairFinishedDevices(List<RepairFinishedDevice> repairFinishedDevices)
        {
            foreach (var item in repairFinishedDevices)
            {
                reportingObjectService.CreateRepairFinishedDevice(item);
            }
        }
        public void UploadStoragedDevices(List<StoragedDevices> storagedDevices)
        {
            foreach (var item in storagedDevices)
            {
                reportingObjectService.CreateStoragedDevices(item);
            }
        }
        public void UploadRelationProfitRevenue(RelationProfitRevenue relationProfitRevenue)
        {
            reportingObjectService.CreateRelationProfitRevenue(relationProfitRevenue);
        }
        public void UploadRelationReimbursements(RelationReimbursementsRevenue relation)
        {
            reportingObjectService.CreateRelationReimbursementsRevenue(relation);
        }
        /// <summary>
        /// Unlike the looping methods, the cost, business revenue and services order volume lists
        /// go to the service whole, in one call.
        /// </summary>
        public void UploadCosts(List<CostEntry> costEntries)
        {
            reportingObjectService.CreateCostsDigitalTools(costEntries);
        }
        public void UploadBusinessRevenueStreams(List<BusinessRevenueStream> data)
        {
            reportingObjectService.CreateBusinessRevenueStream(data);
        }
        public void UploadTotalProfit(TotalProfit data)
        { 
            reportingObjectService.CreateTotalProfit(data);  
        }
        public void UploadServices_OrderVolume(List<MonthlyReport_Services_OrderVolumeAcquisitionChannel> data)
        {
            reportingObjectService.CreateOrderVolumeAcquisitionChannel(data);
        }
        public void UploadServices_AvgSalesAndProfit(MonthlyReport_Services_AvgSalesAndProfit data)
        {
            reportingObjectService.CreateAvgSalesAndProfit(data);
        }
        public void UploadServices_Margin(MonthlyReport_Services_Margin data)
        {
            reportingObjectService.CreateServicesMargin(data);
        }
        public void UploadServices_ProfitVsSales(MonthlyReport_Services_ProfitVsSales data)
        {
            reportingObjectService.CreateProfitVsSales(data);
        }
    }
}
