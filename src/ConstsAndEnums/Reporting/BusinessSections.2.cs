/*
 * Names the two business sections for reporting and collects both, in declaration order, in
 * allValues.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.Reporting
{
    public class BusinessSections
    {
        public static string b2cTrading = "B2C Handel";
        public static string repair = "Reparaturaufträge";
        public static string[] allValues = new string[] { b2cTrading, repair };
    }
}
