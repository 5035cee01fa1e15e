namespace EigenbelegToolAlpha.Objects.Reporting.HR
{
    /// <summary>
    /// Devices one user finished in a month, as stored in the table RepairFinishedDevice (column User).
    /// </summary>
    public class RepairFinishedDevice
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public string user { get; set; }
        public int Count { get; set; }
    }
}
