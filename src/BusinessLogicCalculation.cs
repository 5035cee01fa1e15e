/*
 * Static helpers where profit is grossSales minus purchasePrice and costs, and margin is profit
 * over grossSales, e.g. 30/200 = 0.15.
 */
namespace EigenbelegToolAlpha
{
    public class BusinessLogicCalculation
    {
        public static double GetMargin(double profit, double grossSales)
        {
            return profit / grossSales;
        }
        public static double GetProfit(double purchasePrice, double grossSales, double costs)
        {
            return grossSales - purchasePrice - costs;

        }
    }
}
