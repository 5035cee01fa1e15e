namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails.Models
{
    public class ApplePhoneCatalog
    {
        /// <summary>
        /// Returned for ("Apple", "Smartphone"); the names are the keys of ProductStorage.modelStorageOptions.
        /// </summary>
        public static string[] possibleValues = ProductModelCatalog.iPhoneModels;
    }
}
