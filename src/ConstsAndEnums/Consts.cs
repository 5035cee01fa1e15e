/*
 * Fixed lookup tables and string labels for the product workflow: storage sizes and per-model
 * storage options, item states, holiday dates, spare-part choices and optical condition grades.
 * Every member is a public static field set once by the type initializer, so all callers share the
 * same instances. The label arrays are filled from the neighbouring string fields at
 * initialization, so they hold copies of those strings. Reassigning a field later does not update
 * its array.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class ProductStorage
    {
        /// <summary>
        /// Display labels with a unit suffix, in ascending size order; the integers in
        /// modelStorageOptions repeat their numeric parts, e.g. 1000 matches "1000 GB".
        /// </summary>
        public static string[] possibleValues = new string[] { "16 GB", "32 GB", "64 GB", "128 GB", "256 GB", "512 GB", "1000 GB" };
        /// <summary>
        /// Maps an exact model string to its offered capacities, ascending; a model missing here
        /// has no entry, so an indexer lookup on it throws and TryGetValue returns false.
        /// </summary>
        public static Dictionary<string, List<int>> modelStorageOptions = new Dictionary<string, List<int>>
        {
            { "iPhone SE (2016)", new List<int> { 16, 32, 64, 128 } },
            { "iPhone 6S", new List<int> { 16, 32, 64, 128 } },
            { "iPhone 6S Plus", new List<int> { 16, 32, 64, 128 } },
            { "iPhone 7", new List<int> { 32, 128, 256 } },
            { "iPhone 7 Plus", new List<int> { 32, 128, 256 } },
            { "iPhone 8", new List<int> { 64, 128, 256 } },
            { "iPhone 8 Plus", new List<int> { 64, 128, 256 } },
            { "iPhone SE (2020)", new List<int> { 64, 128, 256 } },
            { "iPhone SE (2022)", new List<int> { 64, 128, 256 } },
            { "iPhone X", new List<int> { 64, 256 } },
            { "iPhone XR", new List<int> { 64, 128, 256 } },
            { "iPhone XS", new List<int> { 64, 256, 512 } },
            { "iPhone XS Max", new List<int> { 64, 256, 512 } },
            { "iPhone 11", new List<int> { 64, 128, 256 } },
            { "iPhone 11 Pro", new List<int> { 64, 256, 512 } },
            { "iPhone 11 Pro Max", new List<int> { 64, 256, 512 } },
            { "iPhone 12", new List<int> { 64, 128, 256 } },
            { "iPhone 12 mini", new List<int> { 64, 128, 256 } },
            { "iPhone 12 Pro", new List<int> { 128, 256, 512 } },
            { "iPhone 12 Pro Max", new List<int> { 128, 256, 512 } },
            { "iPhone 13", new List<int> { 128, 256, 512 } },
            { "iPhone 13 mini", new List<int> { 128, 256, 512 } },
            { "iPhone 13 Pro", new List<int> { 128, 256, 512, 1000 } },
            { "iPhone 13 Pro Max", new List<int> { 128, 256, 512, 1000 } },
        };
    }

    public class RepairStates
    {
        public static string arrived = "1. Paketankunft";
        public static string tested = "2. Getestet";
        public static string finishedRepair = "3. Fertiggestellt";
        public static string listed = "4. Gelistet";
        public static string stored = "5. Eingelagert";
        public static string sold = "6. Verkauft";
        public static string locked = "Locked";
        public static string readyForEbay = "eBay Single Listing";
        public static string notPolished = "Zu Polieren";
        public static string polished = "Poliert";
        public static string imeiNotIdentifiable = "IMEI nicht identifzierbar";
        public static string awaitingEntnahme = "Erwarte Entnahme";
        public static string entnommen = "Entnommen";
        public static string canceled = "Abgebrochen";
        /// <summary>
        /// Filled from the fields above when the type initializes, so reassigning a field later
        /// leaves the array unchanged. The numeric prefixes make the first six entries sort in
        /// listed order as plain strings.
        /// </summary>
        public static string[] possibleStateValues = new string[] { arrived, tested, finishedRepair, listed, stored, sold, locked, readyForEbay, notPolished, polished, imeiNotIdentifiable, awaitingEntnahme, entnommen, canceled };
    }

    public static class BackMarketHolidayLogic
    {
        /// <summary>
        /// Each entry is a two-digit pair, a dot, then another two-digit pair, with no year, so the
        /// same strings are reused in every year.
        /// </summary>
        public static string[] holidayDays = new[] { "01.01", "07.04", "10.04", "01.05", "18.05", "29.05", "03.10", "25.12", "26.12" };
    }

    public static class SparePartConsts
    {
        /// <summary>
        /// Fixed option lists for spare parts; entries are plain labels matched by exact string.
        /// </summary>
        public static string[] possibleQualities = { "Aftermarket", "Original", "Refurbished" };
        public static string[] possibleBrands = { "Apple", "In House", "JK", "GX", "VOK", "NCC", "JC", "YF", "/" };
        public static string[] possibleArticles = { "Display LCD", "Display Hard OLED", "Display Soft OLED", "Battery", "Battery Cell", "Leeres Gehäuse", "Gehäuse", "Face ID Tag On Flex", "Kamera", "Kameraglas", "Frontkamera", "Rückglas", "Ladebuchse", "On Off Flex", "Volume Flex", "Frontkamera", "Hörmuschel", "Lautsprecher", "Frontflex", "Homebutton", "Volume Up Down Flex", "Vibrationsmotor" };
    }

    public class OpticalConditions
    {
        public static string a = "Wie Neu";
        public static string b = "Sehr Gut";
        public static string c = "Gut";
        public static string d = "Akzeptabel";
        /// <summary>
        /// Repeats the literals of a to d instead of referencing those fields, and explanations is
        /// keyed by the same literals. A renamed grade must be changed in all three places, or
        /// dictionary lookups by field value will miss.
        /// </summary>
        public static string[] possibleValues = new string[] { "Wie Neu", "Sehr Gut", "Gut", "Akzeptabel" };
        public static Dictionary<string, string> explanations = new Dictionary<string, string>
        {
            { "Wie Neu", "keine - minimale Abnutzungsspuren möglich" },
            { "Sehr Gut", "leichte - sichtbare Abnutzungsspuren möglich" },
            { "Gut", "mittlere - sichtbare Abnutzungsspuren" },
            { "Akzeptabel", "starke Abnutzungsspuren" }
        };
    }
}
