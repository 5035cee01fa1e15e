/*
 * Holds the two repair type labels.
 */
namespace EigenbelegToolAlpha.Objects
{
    public class RepairTypes
    {
        public RepairTypes() { }
        public static string tradeGoods = "Handelsgut";
        public static string serviceGoods = "Dienstleistungsware";
        /// <summary>
        /// The array copies the two strings when the type is initialized, so later reassigning
        /// tradeGoods or serviceGoods does not change it.
        /// </summary>
        public static string[] allPossibleValues = new string[] { tradeGoods, serviceGoods };
    }
}
