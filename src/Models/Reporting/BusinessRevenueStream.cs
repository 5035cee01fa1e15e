/*
 * One revenue value for a named stream in a given year and month.
 */
namespace EigenbelegToolAlpha.Models.Reporting
{
    public class BusinessRevenueStream
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public string Stream { get; set; }
        public double Value { get; set; }
    }
}
