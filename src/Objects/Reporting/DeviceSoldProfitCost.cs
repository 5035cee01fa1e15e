namespace EigenbelegToolAlpha.Objects.Reporting
{
    /// <summary>
    /// Sold devices of a month with costs and profit per device, as stored in the table DeviceSoldProfitCost.
    /// </summary>
    public class DeviceSoldProfitCost
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public int SoldDevices { get; set; }
        public double CostsPerDevice { get; set; }
        public double ProfitPerDevice { get; set; }
    }
}
