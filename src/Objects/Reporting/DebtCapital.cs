namespace EigenbelegToolAlpha.Objects.Reporting
{
    /// <summary>
    /// Borrowed amount of a month per institute, as stored in the table DebtCapital.
    /// </summary>
    public class DebtCapital
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public string Institute { get; set; }
        public double BorrowedAmount { get; set; }
    }
}
