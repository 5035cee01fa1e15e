namespace EigenbelegToolAlpha.Objects.Reporting
{
    /// <summary>
    /// Profit and revenue of a month, as stored in the table RelationProfitRevenue.
    /// </summary>
    public class RelationProfitRevenue
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public double Profit { get; set; }
        public double Revenue { get; set; }
    }
}
