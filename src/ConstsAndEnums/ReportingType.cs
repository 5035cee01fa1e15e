/*
 * Names the three German report types as static strings.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class ReportingType
    {
        public static string quarterlyReport = "Quartalsauswertung";
        public static string monthlyReport = "Monatsauswertung";
        public static string yearlyReport = "Jahresauswertung";
        /// <summary>
        /// Static initializers run in text order, so this array must stay below the three names, or
        /// it would hold nulls.
        /// </summary>
        public static string[] all = { monthlyReport,quarterlyReport,yearlyReport };
    }
}
