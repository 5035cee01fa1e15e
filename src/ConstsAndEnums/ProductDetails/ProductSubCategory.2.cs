/*
 * Defines accessory and video-game subcategories, each pairing a display name with a
 * ProductCategory value, and keeps the full set in All.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails
{
    public class ProductSubCategory
    {
        public static string ProtectiveCase = "Schutzhüllen";
        public static string ProtectiveGlass = "Schutzgläser";
        public static string CablesAndPowerSupply = "Kabel & Netzteile";

        public string Name { get; set; }
        public string Category { get; set; }

        public ProductSubCategory(string name, string category) {
            Name = name;
            Category = category;
        }

        /// <summary>
        /// The first three names repeat ProtectiveCase, ProtectiveGlass and CablesAndPowerSupply as
        /// literals, so changing a constant does not change this list. Sonstiges and the video-game
        /// entries have no matching field.
        /// </summary>
        public static List<ProductSubCategory> All = new List<ProductSubCategory> {
            new ProductSubCategory("Schutzhüllen", ProductCategory.Accessory),
            new ProductSubCategory("Schutzgläser", ProductCategory.Accessory),
            new ProductSubCategory("Kabel & Netzteile", ProductCategory.Accessory),
            new ProductSubCategory("Sonstiges", ProductCategory.Accessory),
            new ProductSubCategory("Spiele", ProductCategory.VideoGames),
            new ProductSubCategory("Konsolen", ProductCategory.VideoGames),
            new ProductSubCategory("Zubehör", ProductCategory.VideoGames),
        };
    }
}
