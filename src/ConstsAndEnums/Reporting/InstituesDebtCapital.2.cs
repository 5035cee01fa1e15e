/*
 * Debt-capital source labels, with allValues copying the four fields once at initialization.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.Reporting
{
    public class InstituesDebtCapital
    {
        public static string fulfin = "FulFin";
        public static string beginCredit = "Anfangskredit";
        public static string iwoca = "Iwoca";
        public static string individual = "Individuell";
        public static string[] allValues = new string[] { fulfin, beginCredit, iwoca, individual };
    }
}
