/*
 * Two category names as static fields; Accessory takes its text from InventoryCategory.Accessoires
 * when the class is initialized.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails
{
    public class ProductCategory
    {
        public static string Accessory = InventoryCategory.Accessoires;
        public static string VideoGames = "VideoGames";
    }
}
