/*
 * Cost category labels, with allValues copying the five fields once at initialization.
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

        public static string[] allValues = new string[] { digitalTools, rent, staff, consumptionGoods, rest };
    }
}
