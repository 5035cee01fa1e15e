namespace EigenbelegToolAlpha.Objects.Reporting.HR
{
    /// <summary>
    /// Devices one user tested in a month, as stored in the table StoragedDevices (column User).
    /// </summary>
    public class StoragedDevices
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public string user { get; set; }
        public int Count { get; set; }
    }
}
