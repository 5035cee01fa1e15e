/*
 * Order count for one acquisition channel in one month of the services report.
 */
namespace EigenbelegToolAlpha.Models.Reporting.Services
{
    public class MonthlyReport_Services_OrderVolumeAcquisitionChannel
    {
        public int Month { get; set;}
        public int Year { get; set;}
        public string AcquisitionChannel { get; set;}
        public int Count { get; set; }
    }
}
