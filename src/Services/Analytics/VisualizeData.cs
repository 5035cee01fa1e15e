/*
 * Data holder pairing a month-year label with an integer average sales cycle.
 */
namespace EigenbelegToolAlpha.Services.Analytics
{
    public class VisualizeData
    {
        public string MonthYear { get; set; }
        public int AverageSalesCycle { get; set; }
    }
}
