namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails.Models
{
    public class SamsungPhoneCatalog
    {
        /// <summary>
        /// Returned for ("Samsung", "Smartphone").
        /// </summary>
        public static string[] possibleValues = ProductModelCatalog.samsungModels;
    }
}
