/*
 * Repair service state labels stored as mutable strings.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.Repair
{
    public class RepairServiceStates
    {
        public static string WaitingForCustomer = "Warten auf Kunde";
        public static string WaitingForPickup = "Warten auf Abholung";
        public static string WaitingForPartOrExternal = "Warten auf Ersatzteil / Extern";
        public static string ToBeProcessed = "Zu bearbeiten";
        public static string WaitingForPayment = "Warten auf Bezahlung";
        public static string Canceled = "Abgebrochen";
        public static string Shipped = "Versendet";
        public static string Completed = "Abgeschlossen";

        /// <summary>
        /// Copied from the fields above at type initialization, so later field reassignments are
        /// not reflected here. The order runs from open states to closed ones.
        /// </summary>
        public static string[] AllStates = new[]
        {
            WaitingForCustomer,
            WaitingForPickup,
            WaitingForPartOrExternal,
            ToBeProcessed,
            WaitingForPayment,
            Canceled,
            Shipped,
            Completed
        };
    }
}
