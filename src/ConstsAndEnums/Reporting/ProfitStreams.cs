/*
 * Profit stream labels, with allValues copying both fields at initialization.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.Reporting
{
    public class ProfitStreams
    {
        public static string b2cTrading = "B2C Handel";
        public static string repair = "Reparaturaufträge";
        public static string[] allValues = new[]{b2cTrading, repair}; 
    }
}
