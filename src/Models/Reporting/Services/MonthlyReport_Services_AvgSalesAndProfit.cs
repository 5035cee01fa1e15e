/*
 * Average sales and average profit for one month in the services reports.
 */
namespace EigenbelegToolAlpha.Models.Reporting.Services
{
    public class MonthlyReport_Services_AvgSalesAndProfit
    {
        public int Month { get; set;}
        public int Year { get; set;}
        public double AvgSales { get; set;}
        public double AvgProfit { get; set;}
    }
}
