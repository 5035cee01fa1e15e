/*
 * Defines the device type names as constants and groups them into two arrays.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails
{
    public static class ProductTypes
    {
        public const string Smartphone = "Smartphone";
        public const string Tablet = "Tablet";
        public const string Smartwatch = "Smartwatch";
        public const string Laptop = "Laptop";

        public static readonly string[] All = new[]
        {
            Smartphone,
            Tablet,
            Smartwatch,
            Laptop,
        };

        /// <summary>
        /// Only Smartphone and Tablet are included here, while All holds all four types.
        /// </summary>
        public static readonly string[] possibleValues = { Smartphone, Tablet };
    }
}
