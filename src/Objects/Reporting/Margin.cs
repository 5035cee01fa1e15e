namespace EigenbelegToolAlpha.Objects.Reporting
{
    /// <summary>
    /// Margin of a month in percent, as stored in the table Margin.
    /// </summary>
    public class Margin
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public double Value { get; set; }
    }
}
