namespace EigenbelegToolAlpha.Objects.Reporting
{
    /// <summary>
    /// Profit of a month per business section, as stored in the table ProfitStream.
    /// </summary>
    public class ProfitStream
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public string ProfitSource { get; set; }
        public double Profit { get; set; }
    }
}
