/*
 * Status labels for repair service jobs, held as static strings and gathered into AllStates.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.Repair
{
    public class RepairServiceStates
    {
        public RepairServiceStates()
        {

        }

        public static string WaitingForCustomer = "Warten auf Kunde";
        public static string WaitingForPickup = "Warten auf Abholung";
        public static string WaitingForPartOrExternal = "Warten auf Ersatzteil / Extern";
        public static string ToBeProcessed = "Zu bearbeiten";
        public static string WaitingForPayment = "Warten auf Bezahlung";
        public static string Canceled = "Abgebrochen";
        public static string Shipped = "Versendet";
        public static string Completed = "Abgeschlossen";
        /// <summary>
        /// Lists all eight states in declaration order; as a static initializer it copies the field
        /// values once, so reassigning a field later leaves this array unchanged.
        /// </summary>
        public static string[] AllStates = { WaitingForCustomer, WaitingForPickup, WaitingForPartOrExternal, ToBeProcessed, WaitingForPayment, Canceled, Shipped, Completed };

    }

}
