/*
 * A single margin value for one month of the services report.
 */
namespace EigenbelegToolAlpha.Models.Reporting.Services
{
    public class MonthlyReport_Services_Margin
    {
        public int Month { get; set; }
        public int Year { get; set; }
        public double Value { get; set;}
    }
}
