/*
 * Profit for one month, recorded both before and after costs.
 */
namespace EigenbelegToolAlpha.Models.Reporting
{
    public class TotalProfit
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public double ProfitBeforeCosts { get; set; }
        public double ProfitAfterCosts { get; set; }
    }
}
