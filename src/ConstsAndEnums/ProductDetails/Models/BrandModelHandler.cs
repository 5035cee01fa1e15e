/*
 * Picks the model catalog array for a brand and product type, or throws when the pair has no
 * catalog.
 */
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails.Models
{
    public class BrandModelHandler
    {
        /// <summary>
        /// The mapping is rebuilt on every call, and keys compare by exact, case-sensitive string
        /// equality. For example, "Tablet" matches but "tablet" does not. The returned array is the
        /// catalog's shared static field, not a copy.
        /// </summary>
        public static string[] LoadModelDynamically(string brand, string productType)
        {
            // Erstelle ein Dictionary mit Tupeln als Schlüssel
            var brandProductMapping = new Dictionary<(string, string), string[]>
            {
                { ("Samsung", "Smartphone"), SamsungPhoneCatalog.possibleValues },
                { ("Samsung", "Tablet"), SamsungTabletCatalog.samsungTabletModels },
                { ("Apple", "Smartphone"), ApplePhoneCatalog.possibleValues },
                { ("Apple", "Tablet"), AppleIPadCatalog.ipadModels },
                { ("Huawei", "Smartphone"), HuaweiPhoneCatalog.possibleValues },
                { ("Xiaomi", "Smartphone"), XiaomiPhoneCatalog.possibleValues }
            };

            // Versuche, den entsprechenden Modellsatz basierend auf der Marke und des Produkttyps zu finden
            if (!brandProductMapping.TryGetValue((brand, productType), out var models))
            {
                // Any pair not listed, including one with a null or mismatched-case value, ends
                // here.
                throw new ArgumentException("Unbekannte Marke oder Produkttyp.");
            }

            return models;
        }
    }
}
