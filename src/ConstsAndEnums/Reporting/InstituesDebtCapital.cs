/*
 * Names the sources of debt capital used in reporting, including an individual option, and gathers
 * all four in allValues.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.Reporting
{
    public class InstituesDebtCapital
    {
        public static string fulfin = "FulFin";
        public static string beginCredit = "Anfangskredit";
        public static string iwoca = "Iwoca";
        public static string individual = "Individuell";
        public static string[] allValues = { fulfin, beginCredit, iwoca, individual };
    }
}
