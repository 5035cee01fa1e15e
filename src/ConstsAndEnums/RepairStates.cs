/*
 * Defines the repair states as shared RepairStateDefinition instances, each pairing a display
 * label with a selectable flag, and exposes them through All and the filtered Selectable list. All
 * is a field initializer placed after the definitions, so it must stay below them or it would
 * capture nulls. The file also holds spare part option lists and the optical condition grades with
 * their explanations.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public static class RepairStates
    {
        /// <summary>
        /// The leading digit orders the six main stages, so sorting the labels as strings lists
        /// them 1 through 6.
        /// </summary>
        public static RepairStateDefinition Arrived = new RepairStateDefinition("1. Paketankunft", true);
        public static RepairStateDefinition Tested = new RepairStateDefinition("2. Getestet", true);
        public static RepairStateDefinition Finished = new RepairStateDefinition("3. Fertiggestellt", true);
        public static RepairStateDefinition Listed = new RepairStateDefinition("4. Gelistet", true);
        public static RepairStateDefinition Stored = new RepairStateDefinition("5. Eingelagert", true);
        public static RepairStateDefinition Sold = new RepairStateDefinition("6. Verkauft", true);
        public static RepairStateDefinition Locked = new RepairStateDefinition("Locked", true);
        public static RepairStateDefinition EbaySingleListing = new RepairStateDefinition("eBay Single Listing", true);
        public static RepairStateDefinition NotPolished = new RepairStateDefinition("Zu Polieren", true);
        public static RepairStateDefinition Polished = new RepairStateDefinition("Poliert", true);
        public static RepairStateDefinition ImeiNotIdentifiable = new RepairStateDefinition("IMEI nicht identifizierbar", true);
        public static RepairStateDefinition MarkedForParts = new RepairStateDefinition("Erwarte Entnahme", true);

        public static RepairStateDefinition ExtractedParts = new RepairStateDefinition("Entnommen", true);

        public static RepairStateDefinition Canceled = new RepairStateDefinition("Abgebrochen", true);
        /// <summary>
        /// Definitions built with false are not in All, so neither All nor Selectable returns them,
        /// and they are reached only through their fields. Every member of All is built with true,
        /// so Selectable currently returns the same items in the same order, as a new list on each
        /// call.
        /// </summary>
        public static RepairStateDefinition Returned = new RepairStateDefinition("Retourniert", false);
        public static RepairStateDefinition AdvisePayment = new RepairStateDefinition("Zahlung veranlasst", false);
        public static RepairStateDefinition BankingTransactionSynced = new RepairStateDefinition("Bankabbuchung", false);

        public static RepairStateDefinition CounterOfferProposed = new RepairStateDefinition("Gegenangebot gestellt", false);
        public static RepairStateDefinition CounterOfferDeclined = new RepairStateDefinition("Gegenangebot abgelehnt", false);
        public static RepairStateDefinition CounterOfferAccepted = new RepairStateDefinition("Gegenangebot angenommen", false);
        /// <summary>
        /// Takes its label from a constant on RepairOrderHistoryEvent, so this state and that
        /// history event share the same text.
        /// </summary>
        public static RepairStateDefinition BuybackPaid = new RepairStateDefinition(Repair.RepairOrderHistoryEvent.setFreeBuyBackOrder, false);

        /// <summary>
        /// Returns all RepairStateDefinition objects that are marked as selectable.
        /// </summary>
        public static List<RepairStateDefinition> Selectable => All.Where(r => r.IsSelectable).ToList();

        /// <summary>
        /// All defined repair state values.
        /// </summary>
        public static List<RepairStateDefinition> All = new List<RepairStateDefinition>
    {
        Arrived,
        Tested,
        Finished,
        Listed,
        Stored,
        Sold,
        Locked,
        EbaySingleListing,
        NotPolished,
        Polished,
        ImeiNotIdentifiable,
        MarkedForParts,
        ExtractedParts,
        Canceled
    };
    }

    /// <summary>
    /// Represents the definition of a repair state value, including whether it is selectable.
    /// </summary>
    public class RepairStateDefinition
    {
        /// <summary>
        /// Public setters let code change a shared instance: altering Arrived.Value renames that
        /// state for every holder of the reference, including the All list.
        /// </summary>
        public string Value { get; set; }
        public bool IsSelectable { get; set; }
        /// <summary>
        /// Stores both arguments as given; no check rejects a null or empty value.
        /// </summary>
        public RepairStateDefinition(string value, bool isSelectable)
        {
            Value = value;
            IsSelectable = isSelectable;
        }

        /// <summary>
        /// Returning Value lets string formatting, and anything else that calls ToString, show the
        /// label instead of the type name.
        /// </summary>
        public override string ToString() => Value;
    }

    public static class SparePartConsts
    {
        public static string[] possibleQualities = { "Aftermarket", "Original", "Refurbished" };
        public static string[] possibleBrands = { "Apple", "In House", "JK", "GX", "VOK", "NCC", "JC", "YF", "/" };
        public static string[] possibleArticles = { "Display LCD", "Display Hard OLED", "Display Soft OLED", "Battery", "Battery Cell", "Leeres Gehäuse", "Gehäuse", "Face ID Tag On Flex", "Kamera", "Kameraglas", "Frontkamera", "Rückglas", "Ladebuchse", "On Off Flex", "Volume Flex", "Frontkamera", "Hörmuschel", "Lautsprecher", "Frontflex", "Homebutton", "Volume Up Down Flex","Vibrationsmotor" };

    }

    public class OpticalConditions
    {
        public OpticalConditions()
        {

        }
        /// <summary>
        /// The fields a through d hold the four grade labels in the order that possibleValues and
        /// explanations use; none of them is readonly.
        /// </summary>
        public static string a = "Wie Neu";
        public static string b = "Sehr Gut";
        public static string c = "Gut";
        public static string d = "Akzeptabel";
        public static string[] possibleValues = { a, b, c, d };

        /// <summary>
        /// The keys are the same fields, so every possibleValues entry finds its text; for example,
        /// explanations[c] returns the entry for "Gut". Keys are captured at initialization, so if
        /// a field were reassigned later, a lookup with the new value would throw
        /// KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, string> explanations = new Dictionary<string, string>
        {
            { a, "keine - minimale Abnutzungsspuren möglich" },
            { b, "leichte - sichtbare Abnutzungsspuren möglich" },
            { c, "mittlere - sichtbare Abnutzungsspuren" },
            { d, "starke Abnutzungsspuren" },
        };
    }
}
