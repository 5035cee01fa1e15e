/*
 * One cost amount, as a double, for a given year and month.
 */
namespace EigenbelegToolAlpha.Objects.Reporting.Costs
{
    public class CostsRest
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public double Amount { get; set; }
    }
}
