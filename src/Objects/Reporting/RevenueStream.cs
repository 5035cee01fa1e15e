namespace EigenbelegToolAlpha.Objects.Reporting
{
    /// <summary>
    /// Revenue of a month per sales channel, as stored in the table RevenueStream.
    /// </summary>
    public class RevenueStream
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public string SalesChannel { get; set; }
        public double Revenue { get; set; }
    }
}
