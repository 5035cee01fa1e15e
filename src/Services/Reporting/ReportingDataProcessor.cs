/*
 * Runs a monthly report in two steps: CollectData asks the assembler for every figure and gathers
 * them in one ReportingResult, and UploadData sends each part of that result through the uploader.
 * SetContext must come first, because the assembler reads the period from its context on every
 * call. Debt capital is never collected here, and the uploader skips it when null.
 */
using EigenbelegToolAlpha.Services.Analytics.Reporting;

namespace EigenbelegToolAlpha.Services.Reporting
{
    public class ReportingDataProcessor
    {
        private readonly ReportingUploader _uploader;
        private readonly ReportingDataAssembler _assembler;
        
        /// <summary>
        /// The uploader and the assembler each create their own DBManager.
        /// </summary>
        public ReportingDataProcessor()
        {
            _uploader = new ReportingUploader();
            _assembler = new ReportingDataAssembler();
        }

        /// <summary>
        /// Only the assembler needs the period; the uploader writes whatever objects it is given.
        /// </summary>
        public void SetContext(ReportingContext context)
        {
            _assembler.SetContext(context);
        }
        
        public ReportingResult CollectData()
        {
            // Object initializers run in the order written, so the queries run top to bottom in
            // this sequence.
            var result = new ReportingResult
            {
                Sourcings = _assembler.GetSourcingObjects(),
                RevenueStreams = _assembler.GetRevenueStreamObjects(),
                RelationProfitRevenue = _assembler.GetRelationProfitRevenue(),
                ProfitStreams = _assembler.GetProfitStreams(),
                Margin = _assembler.GetMargin(),
                DebtCapitals = null,
                DeviceSoldProfitCost = _assembler.GetDeviceSoldProfitCostObjects(),
                RelationReimbursementsRevenue = _assembler.GetRelationReimbursementsRevenue(_assembler.GetDeviceSoldProfitCostObjects().SoldDevices),
                RepairFinishedDevices = _assembler.GetRepairFinishedObjects(),
                StoragedDevices = _assembler.GetStoragedDevicesObjects(),
                DigitalCosts = _assembler.GetDigitalCosts(),
                StaffCosts = _assembler.GetStaffCosts(),
                RentCosts = _assembler.GetRentCosts(),
                RestCosts = _assembler.GetRestCosts(),
                ConsumptionGoodsCosts = _assembler.GetConsumptionGoodsCosts(),
                BusinessRevenueStreams = _assembler.GetBusinessRevenueStreams(),
                TotalProfit = _assembler.GetTotalProfit(),
                Services_AvgSalesAndProfit = _assembler.GetAvgSalesAndProfitObject(),
                Services_Margin = _assembler.GetMarginObject(),
                Services_ProfitVsSales = _assembler.GetProfitVsSalesObject(),
                Services_OrderVolume = _assembler.GetOrderVolumeAcquisitionChannel()

            };

            return result;
        }

        /// <summary>
        /// Takes a result from CollectData; each part is written through its own uploader method.
        /// </summary>
        public void UploadData(ReportingResult result)
        {
            _uploader.UploadSourcingChannel(result.Sourcings);
            _uploader.UploadRevenueStreams(result.RevenueStreams);
            _uploader.UploadProfitStreams(result.ProfitStreams);
            _uploader.UploadMargin(result.Margin);
            _uploader.UploadDebtCapital(result.DebtCapitals);
            _uploader.UploadDeviceSoldProfitCost(result.DeviceSoldProfitCost);
            _uploader.UploadRepairFinishedDevices(result.RepairFinishedDevices);
            _uploader.UploadStoragedDevices(result.StoragedDevices);
            _uploader.UploadRelationProfitRevenue(result.RelationProfitRevenue);
            _uploader.UploadRelationReimbursements(result.RelationReimbursementsRevenue);
            // All five cost lists go through the same UploadCosts method.
            _uploader.UploadCosts(result.DigitalCosts);
            _uploader.UploadCosts(result.StaffCosts);
            _uploader.UploadCosts(result.RentCosts);
            _uploader.UploadCosts(result.RestCosts);
            _uploader.UploadCosts(result.ConsumptionGoodsCosts);
            _uploader.UploadBusinessRevenueStreams(result.BusinessRevenueStreams);
            _uploader.UploadTotalProfit(result.TotalProfit);
            _uploader.UploadServices_OrderVolume(result.Services_OrderVolume);
            _uploader.UploadServices_AvgSalesAndProfit(result.Services_AvgSalesAndProfit);
            _uploader.UploadServices_Margin(result.Services_Margin);
            _uploader.UploadServices_ProfitVsSales(result.Services_ProfitVsSales);
        }
    }
}
