/*
 * Holds fixed lists of phone model names and a table of iPhone screen diagonals, all kept in
 * static fields that every part of the program shares. The two string arrays list names for each
 * maker, and the dictionary maps some of the iPhone names to a screen size in inches. Nothing
 * links the arrays to the dictionary at run time, so a model name finds a size only when its text
 * matches a dictionary key exactly.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class ProductModelCatalog
    {
        /// <summary>
        /// The constructor does nothing, because every member is static: callers read the catalog
        /// through the class name and never need an instance.
        /// </summary>
        public ProductModelCatalog()
        {
            
        }

        /// <summary>
        /// Each entry is an exact display string. These fields are public static arrays that any
        /// code can change, and every other reader of the class sees the change.
        /// </summary>
        public static string[] iPhoneModels = { "iPhone SE (2016)", "iPhone 6S", "iPhone 6S Plus", "iPhone 7", "iPhone 7 Plus",
            "iPhone 8", "iPhone 8 Plus", "iPhone SE (2020)", "iPhone SE (2022)", "iPhone SE (2023)", "iPhone X", "iPhone XR", "iPhone XS", "iPhone XS Max",
            "iPhone 11", "iPhone 11 Pro", "iPhone 11 Pro Max", "iPhone 12 mini", "iPhone 12", "iPhone 12 Pro",
            "iPhone 12 Pro Max", "iPhone 13 mini", "iPhone 13", "iPhone 13 Pro", "iPhone 13 Pro Max", "iPhone 14 Pro", "iPhone 14",
            "iPhone 14 Plus", "iPhone 14 Pro Max", "iPhone 15 Pro", "iPhone 15", "iPhone 15 Plus", "iPhone 15 Pro Max"};
        /// <summary>
        /// The series comments exist only in source. At run time this is one flat array, so code
        /// that wants a single series has to filter on the name text, for example by taking the
        /// entries that start with "Samsung Galaxy Z".
        /// </summary>
        public static string[] samsungModels = {
            // Smartphones - Galaxy S series
            "Samsung Galaxy S", "Samsung Galaxy S2", "Samsung Galaxy S3", "Samsung Galaxy S4", "Samsung Galaxy S5",
            "Samsung Galaxy S6", "Samsung Galaxy S6 Edge", "Samsung Galaxy S7", "Samsung Galaxy S7 Edge",
            "Samsung Galaxy S8", "Samsung Galaxy S8+", "Samsung Galaxy S9", "Samsung Galaxy S9+",
            "Samsung Galaxy S10", "Samsung Galaxy S10e", "Samsung Galaxy S10+", "Samsung Galaxy S20", "Samsung Galaxy S20 FE",
            "Samsung Galaxy S20+", "Samsung Galaxy S20 Ultra", "Samsung Galaxy S21", "Samsung Galaxy S21+",
            "Samsung Galaxy S21 Ultra", "Samsung Galaxy S22", "Samsung Galaxy S22+", "Samsung Galaxy S22 Ultra",
            "Samsung Galaxy S23", "Samsung Galaxy S23+", "Samsung Galaxy S23 Ultra", "Samsung Galaxy S24",
            "Samsung Galaxy S24+", "Samsung Galaxy S24 Ultra",

            // Smartphones - Galaxy A series
            "Samsung Galaxy A01", "Samsung Galaxy A02", "Samsung Galaxy A03", "Samsung Galaxy A03s", "Samsung Galaxy A10",
            "Samsung Galaxy A10s", "Samsung Galaxy A12", "Samsung Galaxy A13", "Samsung Galaxy A20", "Samsung Galaxy A21",
            "Samsung Galaxy A21s", "Samsung Galaxy A30", "Samsung Galaxy A31", "Samsung Galaxy A32", "Samsung Galaxy A40",
            "Samsung Galaxy A50", "Samsung Galaxy A51", "Samsung Galaxy A52", "Samsung Galaxy A53", "Samsung Galaxy A70",
            "Samsung Galaxy A71", "Samsung Galaxy A72", "Samsung Galaxy A80", "Samsung Galaxy A90",

            // Smartphones - Galaxy Note series
            "Samsung Galaxy Note", "Samsung Galaxy Note 2", "Samsung Galaxy Note 3", "Samsung Galaxy Note 4",
            "Samsung Galaxy Note 5", "Samsung Galaxy Note 7", "Samsung Galaxy Note 8", "Samsung Galaxy Note 9",
            "Samsung Galaxy Note 10", "Samsung Galaxy Note 10+", "Samsung Galaxy Note 20", "Samsung Galaxy Note 20 Ultra",

            // Smartphones - Galaxy Z series
            "Samsung Galaxy Z Fold", "Samsung Galaxy Z Fold 2", "Samsung Galaxy Z Fold 3", "Samsung Galaxy Z Fold 4",
            "Samsung Galaxy Z Fold 5", "Samsung Galaxy Z Flip", "Samsung Galaxy Z Flip 3", "Samsung Galaxy Z Flip 4",
            "Samsung Galaxy Z Flip 5",

            // Smartphones - Galaxy M series
            "Samsung Galaxy M10", "Samsung Galaxy M20", "Samsung Galaxy M30", "Samsung Galaxy M31", "Samsung Galaxy M32",
            "Samsung Galaxy M40", "Samsung Galaxy M50", "Samsung Galaxy M51", "Samsung Galaxy M52", "Samsung Galaxy M53",
            "Samsung Galaxy M62",

            // Smartphones - Galaxy XCover series
            "Samsung Galaxy XCover", "Samsung Galaxy XCover 2", "Samsung Galaxy XCover 3", "Samsung Galaxy XCover 4",
            "Samsung Galaxy XCover 5", "Samsung Galaxy XCover 6 Pro"
        };

        /// <summary>
        /// Keys use the default ordinal, case-sensitive string comparer, so "iPhone 12 mini"
        /// returns 5.4 while "iPhone 12 Mini" finds nothing. Several names in iPhoneModels, such as
        /// "iPhone 14" and "iPhone 15 Pro", have no entry here. For those names the indexer throws
        /// KeyNotFoundException and TryGetValue returns false, so any lookup driven by the model
        /// list must handle a missing size.
        /// </summary>
        public static Dictionary<string, double> iPhoneScreenSizes = new Dictionary<string, double>
        {
            { "iPhone SE (2016)", 4.0 },
            { "iPhone 6S", 4.7 },
            { "iPhone 6S Plus", 5.5 },
            { "iPhone 7", 4.7 },
            { "iPhone 7 Plus", 5.5 },
            { "iPhone 8", 4.7 },
            { "iPhone 8 Plus", 5.5 },
            { "iPhone SE (2020)", 4.7 },
            { "iPhone X", 5.8 },
            { "iPhone XR", 6.1 },
            { "iPhone XS", 5.8 },
            { "iPhone XS Max", 6.5 },
            { "iPhone 11", 6.1 },
            { "iPhone 11 Pro", 5.8 },
            { "iPhone 11 Pro Max", 6.5 },
            { "iPhone 12 mini", 5.4 },
            { "iPhone 12", 6.1 },
            { "iPhone 12 Pro", 6.1 },
            { "iPhone 12 Pro Max", 6.7 },
            { "iPhone 13 mini", 5.4 },
            { "iPhone 13", 6.1 },
            { "iPhone 13 Pro", 6.1 },
            { "iPhone 13 Pro Max", 6.7 }
        };

    }
}
