/*
 * Holds the four supported brand names as shared read-only strings, and PossibleValues lists them
 * in declaration order for lookup or selection.
 */
using EigenbelegToolAlpha.ConstsAndEnums;

namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public static class BrandType
    {
        public static readonly string Apple = "Apple";
        public static readonly string Samsung = "Samsung";
        public static readonly string Huawei = "Huawei";
        public static readonly string Xiaomi = "Xiaomi";
        public static readonly string[] PossibleValues = { Apple, Samsung, Huawei, Xiaomi };
    }
}
