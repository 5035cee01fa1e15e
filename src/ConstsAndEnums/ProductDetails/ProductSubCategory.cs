/*
 * Describes product subcategories as pairs of a name and a parent category, and keeps a static
 * catalogue of them in All, built once when the class is first used. Three of the names are also
 * exposed as static fields, so other code can refer to them without repeating the text.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails
{
    public class ProductSubCategory
    {
        public string Name { get; set; }
        public string Category { get; set; }

        public ProductSubCategory(string name, string category)
        {
            Name = name;
            Category = category;
        }
        /// <summary>
        /// These fields must stay declared above All, because static fields initialize in textual
        /// order; moving them below would put null names into All.
        /// </summary>
        public static string ProtectiveCase = "Schutzhüllen";
        public static string ProtectiveGlass = "Schutzgläser";
        public static string CablesAndPowerSupply = "Kabel & Netzteile";

        /// <summary>
        /// Category values come from ProductCategory, so filtering All by Category gives four
        /// Accessory entries and three VideoGames entries.
        /// </summary>
        public static List<ProductSubCategory> All = new List<ProductSubCategory>
        {
            new ProductSubCategory(ProtectiveCase, ProductCategory.Accessory),
            new ProductSubCategory(ProtectiveGlass, ProductCategory.Accessory),
            new ProductSubCategory(CablesAndPowerSupply, ProductCategory.Accessory),
            new ProductSubCategory("Sonstiges", ProductCategory.Accessory),
            //VideoGames gehören schließlich auch zum Elektronikbereich
            new ProductSubCategory("Spiele", ProductCategory.VideoGames),
            new ProductSubCategory("Konsolen", ProductCategory.VideoGames),
            new ProductSubCategory("Zubehör", ProductCategory.VideoGames),
        };
    }
}
