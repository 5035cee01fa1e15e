/*
 * Writes the collected report objects to storage by passing each one to ReportingObjectService.
 * Methods that take a list loop over it and create one record per element, except for costs,
 * business revenue streams and service order volume, whose whole list is passed in one call. Every
 * call goes through a single ReportingObjectService that shares this class's DBManager.
 */
using EigenbelegToolAlpha.Models.Reporting;
using EigenbelegToolAlpha.Models.Reporting.Services;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.Reporting;
using EigenbelegToolAlpha.Objects.Reporting.Costs;
using EigenbelegToolAlpha.Objects.Reporting.Costs;
using EigenbelegToolAlpha.Objects.Reporting.HR;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.Reporting
{
    public class ReportingUploader
    {
        private ReportingObjectService reportingObjectService;
        /// <summary>
        /// Field initializers run before the constructor body, so db is already set when it is
        /// handed to the service.
        /// </summary>
        private DBManager db = new DBManager();
        public ReportingUploader()
        {
            reportingObjectService = new ReportingObjectService(db);
        }

        public void UploadSourcingChannel(List<Sourcing> sourcings)
        {
            // An empty list writes nothing; a null list makes the loop throw.
            foreach (var sourcing in sourcings)
            {
                reportingObjectService.CreateSourcing(sourcing);
            }
        }

        public void UploadRevenueStreams(List<RevenueStream> revenueStreams)
        {
            foreach (var revenueStream in revenueStreams)
            {
                reportingObjectService.AddRevenueStream(revenueStream);
            }
        }

        public void UploadProfitStreams(List<ProfitStream> profitStreams)
        {
            foreach (var profitStream in profitStreams)
            {
                reportingObjectService.CreateProfitStream(profitStream);
            }
        }

        public void UploadMargin(Margin margin)
        {
            reportingObjectService.CreateMargin(margin);
        }

        /// <summary>
        /// Only this upload checks for null, because CollectData sets DebtCapitals to null.
        /// </summary>
        public void UploadDebtCapital(List<DebtCapital> debtCapitals)
        {
            if (debtCapitals == null) return;
            
            foreach (var debtCapital in debtCapitals)
            {
                reportingObjectService.CreateDebtCapital(debtCapital);   
            }
        }

        public void UploadDeviceSoldProfitCost(DeviceSoldProfitCost deviceSoldProfitCost)
        {
            reportingObjectService.CreateDeviceSoldProfitCost(deviceSoldProfitCost);
        }

        public void UploadRepairFinishedDevices(List<RepairFinishedDevice> repairFinishedDevices)
        {
            foreach (var repairFinishedDevice in repairFinishedDevices)
            {
                reportingObjectService.CreateRepairFinishedDevice(repairFinishedDevice);
            }
        }

        public void UploadStoragedDevices(List<StoragedDevices> storagedDevices)
        {
            foreach (var storagedDevice in storagedDevices)
            {
                reportingObjectService.CreateStoragedDevices(storagedDevice);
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
        /// Every cost list, whatever its category, is passed to CreateCostsDigitalTools; the
        /// category travels inside each CostEntry.
        /// </summary>
        public void UploadCosts(List<CostEntry> costEntries)
        {
            reportingObjectService.CreateCostsDigitalTools(costEntries);
        }

        /// <summary>
        /// The whole list is handed over in one call, unlike the looping uploads above.
        /// </summary>
        public void UploadBusinessRevenueStreams(List<BusinessRevenueStream> data)
        {
            reportingObjectService.CreateBusinessRevenueStream(data);
        }

        public void UploadTotalProfit(TotalProfit data)
        {
            reportingObjectService.CreateTotalProfit(data);
        }

        /// <summary>
        /// Passes the full list, one row per month and channel, in a single call.
        /// </summary>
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
