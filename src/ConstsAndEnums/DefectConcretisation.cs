/*
 * Holds the fixed German display strings for shipping, inventory, returns, roles, reporting,
 * sourcing, defects, brands and storage, with each group as static fields on its own class. Most
 * classes also gather their fields into one array of allowed values. Static field initializers run
 * in textual order, so each array must stay below the fields it lists or it would capture null.
 * The arrays hold the strings read at initialization, so reassigning a field later does not change
 * the array.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class ShippingCompanies
    {
        public ShippingCompanies()
        {

        }
        static public string DHL = "DHL";
        static public string DHL_EXPRESS_BACKSHIP = "DHL_EXPRESS_BACKSHIP";
        static public string DEUTSCHE_POST = "DEUTSCHE_POST";
        /// <summary>
        /// The array order differs from the declaration order and puts the third field second;
        /// anything that iterates the array sees that order.
        /// </summary>
        static public string[] ALL_POSSIBILITIES = { DHL, DEUTSCHE_POST, DHL_EXPRESS_BACKSHIP };
    }

    public class InventoryCategory
    {
        public InventoryCategory() { }
        public static string Recommerce = "Recommerce";
        public static string Accessoires = "Accessoires";
    }

    public class BackcoverProblems
    {
        public BackcoverProblems() { }
        /// <summary>
        /// These entries exist only as array items with no named fields, so code can match them
        /// only by their exact text.
        /// </summary>
        public static string[] possibleValues = { 
            "Powerbutton defekt", 
            "Lädt nicht korrekt",
            "Gerät geht in DFU", 
            "Bootprobleme", 
            "Kompass defekt", 
            "Video Mic", 
            "Stummtaste defekt", 
            "Volume On oder Off",
            "QI Flex defekt", 
            "Vibration", 
            "Bottom Mic rauscht",
            "Lautsprecher / Main speaker",
            "Barometer defekt",
            "stürzt ab"
        };
    }

    /// <summary>
    /// Each entry is a plain settable static string, so assigning one at runtime changes the value
    /// for every later reader in the process.
    /// </summary>
    public class MailAddresses
    {
        public MailAddresses()
        {
        }

        public static string logging = "logging@shop.example";
        public static string adminLennart = "admin1@shop.example";
        public static string adminNoah = "admin2@shop.example";
        public static string handlingZapier = "automation@shop.example";
    }

    public class ReportingType
    {
        public ReportingType()
        {

        }

        static public string quarterlyReport = "Quartalsauswertung";
        static public string monthlyReport = "Monatsauswertung";
        static public string yearlyReport = "Jahresauswertung";
        /// <summary>
        /// The array lists monthly first although quarterly is declared first, so iteration runs
        /// from the shortest period to the longest.
        /// </summary>
        static public string[] all = { monthlyReport, quarterlyReport, yearlyReport };
    }

    public class SourcingChannel
    {
        public SourcingChannel()
        {

        }

        static public string ebay = "Ebay";
        static public string backMarket = "BackMarket";
        static public string external = "Extern";
        static public string kleinanzeigen = "Kleinanzeigen";

        /// <summary>
        /// The external channel is declared third but comes last in the array, after the entry
        /// declared below it.
        /// </summary>
        static public string[] all = { ebay, backMarket, kleinanzeigen, external };
    }

    public class ReturnStates
    {
        public ReturnStates()
        {

        }

        public static string Received = "Angenommen";
        public static string Shipped = "Versendet";
        public static string Reimbursed = "Erstattet";
        public static string FinishedOtherWays = "Anderweitig geklärt";
        public static string WarrantyExclusion = "Garantieausschluss";
        public static string AwaitingReimbursement = "Warten auf Erstattung";
        public static string AwaitingShipment = "Warten auf Versand";
        public static string AwaitingRepair = "Warten auf Reparatur";
        public static string AwaitingExternalInformation = "Warten auf externe Informationen";


        /// <summary>
        /// WarrantyExclusion comes before FinishedOtherWays here, the reverse of their declaration
        /// order, and callers that iterate see the array order.
        /// </summary>
        public static string[] allPossibleValues =
        {
            Received,
            Shipped,
            Reimbursed,
            WarrantyExclusion,
            FinishedOtherWays,
            AwaitingReimbursement,
            AwaitingShipment,
            AwaitingRepair,
            AwaitingExternalInformation
        };
    }

    public class ShippingDocumentCategory
    {
        public ShippingDocumentCategory()
        {

        }
        /// <summary>
        /// These fields are readonly, unlike most in this file, and no array lists them, so callers
        /// refer to each one by name.
        /// </summary>
        public static readonly string standard = "Standard";
        public static readonly string buyBackCancel = "BuyBack Abgelehnt";
        public static readonly string returnFixedForCustomer = "Retoure Neuzusendung"; 
        
    }

    public class UserRoles
    {
        public UserRoles()
        {

        }

        public static string admin = "Verwaltung";
        public static string fulfillment = "Fulfillment";
        public static string refurbishment = "Refurbishment";

        public static string[] allPossibleValues = { admin, fulfillment, refurbishment };
    }

    public class DefectConcretisation
    {
        public DefectConcretisation()
        {

        }
        /// <summary>
        /// These are the top-level defect categories; the detail arrays below are separate fields,
        /// and this class does not pair them with a category.
        /// </summary>
        public static string[] concernedDefects = { "Außenkamera", "Innenkamera", "Face ID", "Knöpfe", "Sensorik", "Frontmikrofon", "Unteres Mikrofon", "Videomikrofon" };


        public static string[] backCamera = { "Außenkamera zittert", "Außenkamera Autofokus", "Außenkamera schwarz", "Außenkamera Flecken" };

        public static string[] frontCamera = { "Frontkamera schwarz", "Frontkamera verstaubt" };

        public static string[] sensory = { "Annäherungssensor", "Helligkeitssensor", "Vibration", "Kamerablitz", "Kompass", "GPS" };

        public static string[] faceId = { "True Depth Kamera", "Face ID nicht verfügbar", "Face ID erkennt Gesicht nicht" };

        public static string[] buttons = { "Lautertaste defekt", "Leisertaste defekt", "Powertaste defekt", "Stummtaste defekt" };

        public static string[] microphones = { "Starkes Rauschen", "Leichtes Rauschen", "Komplett defekt" };


    }

    /// <summary>
    /// The fields are readonly, so neither a brand string nor the PossibleValues reference can be
    /// reassigned, but elements of the array itself can still be replaced.
    /// </summary>
    public static class BrandType
    {
        public static readonly string Apple = "Apple";
        public static readonly string Samsung = "Samsung";
        public static readonly string Google = "Google";
        public static readonly string Huawei = "Huawei";
        public static readonly string Xiaomi = "Xiaomi";

        public static readonly string[] PossibleValues = { Apple, Samsung, Google, Huawei, Xiaomi };
    }
    
    public class ProductStorage
    {
        public ProductStorage()
        {

        }
        /// <summary>
        /// These are storage sizes as display text; "1000 GB" matches the integer 1000 used in the
        /// map below.
        /// </summary>
        public static string[] possibleValues = {  "16 GB", "32 GB", "64 GB", "128 GB", "256 GB", "512 GB", "1000 GB" }; 
        /// <summary>
        /// Maps a model name to its storage sizes as integer gigabytes in ascending order.
        /// Appending " GB" to an entry gives a possibleValues string, so the list 128, 256, 512,
        /// 1000 maps to "128 GB" through "1000 GB". Keys use the default case-sensitive comparer,
        /// so a lookup must match exactly; the indexer throws KeyNotFoundException for an unlisted
        /// model, while TryGetValue returns false.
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
}
