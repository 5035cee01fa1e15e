/*
 * Profit and sales totals for one month, so the services report can compare the two.
 */
namespace EigenbelegToolAlpha.Models.Reporting.Services
{
    public class MonthlyReport_Services_ProfitVsSales
    {
        public int Month {  get; set; }
        public int Year { get; set;}
        public double Profit { get; set; }
        public double Sales { get; set; }
    }
}
