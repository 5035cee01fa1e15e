using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Consts.ProductDetails.Models
{
    /// <summary>
    /// Lookups ignore case only. Spacing and punctuation must match exactly, so "iPad Pro,11-inch,
    /// 3rd Gen" matches only with that comma placement. Two keys that differ only in case would
    /// throw when the type initializes.
    /// </summary>
    public static class ModelNameMapper
    {
        /// <summary>
        /// Wörterbuch, das freie iCloud-Modellnamen (API) auf die internen Namen abbildet.
        /// Ermöglicht flexible Nutzung unterschiedlicher Bezeichnungen für dasselbe Modell.
        /// </summary>
        public static readonly Dictionary<string, string> iFreeiCloudToInternalName =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "iPad (6th generation)", "iPad 6" },
                { "iPad (7th generation)", "iPad 7" },
                { "iPad (8th generation)", "iPad 8" },
                { "iPad (9th generation)", "iPad 9" },
                { "iPad (A16)", "iPad 11" },
                { "iPad Air (4th generation)", "iPad Air 4" },
                { "iPad Air (5th generation)", "iPad Air 5" },
                { "iPad Pro,11-inch, 3rd Gen", "iPad Pro 3. Gen" },
                { "iPad mini (6th generation)", "iPad Mini 6" }
            };
    }
}
