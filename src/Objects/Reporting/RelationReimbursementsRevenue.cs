namespace EigenbelegToolAlpha.Objects.Reporting
{
    /// <summary>
    /// Sold and returned devices of a month with the return rate in percent, as stored in the table RelationReimbursementsRevenue.
    /// </summary>
    public class RelationReimbursementsRevenue
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public int DevicesSold { get; set; }
        public int DevicesReturned { get; set; }
        public double ReimbursementRate { get; set; }
    }
}
