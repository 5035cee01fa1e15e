/*
 * Tablet model names served through the brand/model lookup, as one shared static array.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails.Models
{
    public class SamsungTabletCatalog
    {
        /// <summary>
        /// Entries are free-form display names with no consistent spacing rule (e.g. "Active 2"
        /// versus "Active3"), so matching must use the exact stored text.
        /// </summary>
        public static string[] samsungTabletModels = new string[]
        {
            "Galaxy Tab 7.0",
            "Galaxy Tab 10.1",
            "Galaxy Tab 2 7.0",
            "Galaxy Tab 2 10.1",
            "Galaxy Tab 3 7.0",
            "Galaxy Tab 3 10.1",
            "Galaxy Tab 4 7.0",
            "Galaxy Tab 4 10.1",
            "Galaxy Tab S 8.4",
            "Galaxy Tab S 10.5",
            "Galaxy Tab S2 8.0",
            "Galaxy Tab S2 9.7",
            "Galaxy Tab S3",
            "Galaxy Tab S4",
            "Galaxy Tab S5e",
            "Galaxy Tab S6",
            "Galaxy Tab S6 Lite",
            "Galaxy Tab S7",
            "Galaxy Tab S7 Plus",
            "Galaxy Tab S7 FE",
            "Galaxy Tab S8",
            "Galaxy Tab S8 Plus",
            "Galaxy Tab S8 Ultra",
            "Galaxy Tab Active",
            "Galaxy Tab Active 2",
            "Galaxy Tab Active Pro",
            "Galaxy Tab Active3",
            "Galaxy Tab Active4 Pro",
            "Galaxy Tab A 8.0",
            "Galaxy Tab A 10.1",
            "Galaxy Tab A 10.5",
            "Galaxy Tab A7",
            "Galaxy Tab A8",
            "Galaxy Tab E 9.6",
        };
    }
}
