namespace EigenbelegToolAlpha.Objects.Reporting.Costs
{
    /// <summary>
    /// Monthly cost per category and name, as stored in the table CostEntry.
    /// </summary>
    public class CostEntry
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public double Amount { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
    }
}
