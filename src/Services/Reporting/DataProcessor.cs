namespace EigenbelegToolAlpha.Services.Reporting
{
    /// <summary>
    /// The month the cost charts of DataFetcher show (GetCostsDigitalTools, GetAllCostsByCategory).
    /// </summary>
    public static class DataProcessor
    {
        public static int Year;
        public static int Month;
    }
}
