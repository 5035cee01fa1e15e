/*
 * Holds shipping-company keys, inventory category names and a small pair that links a repair-state
 * value to whether it can be selected.
 */
using EigenbelegToolAlpha.Consts.Reporting;

namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class ShippingCompanies
    {
        public static string DHL = "DHL";
        public static string DHL_EXPRESS_BACKSHIP = "DHL_EXPRESS_BACKSHIP";

        public static string DEUTSCHE_POST = "DEUTSCHE_POST";

        /// <summary>
        /// Lists the three company keys, with DHL_EXPRESS_BACKSHIP last, which differs from
        /// declaration order. It must stay below the fields it reads.
        /// </summary>
        public static string[] ALL_POSSIBILITIES = new string[]
        {
            DHL, DEUTSCHE_POST, DHL_EXPRESS_BACKSHIP
        };
    }

    public class InventoryCategory
    {
        public static string Recommerce = "Recommerce";
        public static string Accessoires = "Accessoires";
    }

    /// <summary>
    /// Pairs a state label with whether it may be picked; the constructor sets both values.
    /// </summary>
    public class RepairStateDefinition
    {
        public string Value { get; set; }
        public bool IsSelectable { get; set; }

        public RepairStateDefinition(string value, bool isSelectable)
        {
            Value = value;
            IsSelectable = isSelectable;
        }
    }
}
