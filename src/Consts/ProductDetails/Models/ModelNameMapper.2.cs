/*
 * Maps model identifiers, written either as short codes or as descriptive names, to internal model
 * names. Lookups ignore letter case because the dictionary uses ordinal case-insensitive key
 * comparison.
 */
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Consts.ProductDetails.Models
{
    public static class ModelNameMapper
    {
        // model_identifier -> internal model name
        public static readonly Dictionary<string, string> iFreeiCloudToInternalName = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "1", "iPad 6" },
            { "2", "iPad 7" },
            { "iPad (8th generation)", "iPad 8" },
            { "4", "iPad 9" },
            { "iPad (A16)", "iPad 11" },
            { "5", "iPad Air 3" },
        };
    }
}
