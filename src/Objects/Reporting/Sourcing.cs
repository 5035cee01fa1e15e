namespace EigenbelegToolAlpha.Objects.Reporting
{
    /// <summary>
    /// Devices sold in a month per sourcing channel of their purchase, as stored in the table Sourcing.
    /// </summary>
    public class Sourcing
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public string SourcingChannel { get; set; }
        public int PurchasedDevices { get; set; }
    }
}
