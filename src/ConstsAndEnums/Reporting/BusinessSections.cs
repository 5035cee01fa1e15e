/*
 * Names the two business sections used in reporting, B2C trading and repairs, collected in
 * allValues.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.Reporting
{
    public class BusinessSections
    {
        public static string b2cTrading = "B2C Handel";
        public static string repair = "Reparaturaufträge";
        public static string[] allValues = { b2cTrading, repair };
    }
}
