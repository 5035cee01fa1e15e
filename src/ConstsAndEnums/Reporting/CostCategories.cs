/*
 * Names the five cost categories used for reporting, ending with a miscellaneous one; a new
 * category must also be added to allValues to appear there.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.Reporting
{
    public class CostCategories
    {
        public static string digitalTools = "DigitalTools";
        public static string rent = "Miete";
        public static string staff = "Personal";
        public static string consumptionGoods = "Verbrauchsgüter";
        public static string rest = "Sonstiges";
        public static string[] allValues = { digitalTools, rent, staff, consumptionGoods, rest };
    }
}
