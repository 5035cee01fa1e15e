/*
 * Defines the German status texts a return can carry, plus an array that gathers all nine of them.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class ReturnStates
    {
        public static string received = "Angenommen";
        public static string shipped = "Versendet";
        public static string awaitingReimbursement = "Warten auf Erstattung";
        public static string reimbursed = "Erstattet";
        public static string finishedOtherWays = "Anderweitig geklärt";
        public static string warrantyExclusion = "Garantieausschluss";
        public static string awaitingShipment = "Warten auf Versand";
        public static string awaitingRepair = "Warten auf Reparatur";
        public static string awaitingExternalInformation = "Warten auf externe Informationen";

        /// <summary>
        /// Static initializers run in declaration order, so the nine states are set before this
        /// array reads them; it lists warranty exclusion before finished-otherwise, unlike the
        /// fields above.
        /// </summary>
        public static string[] allPossibleValues = { received, shipped, awaitingReimbursement, reimbursed, warrantyExclusion, finishedOtherWays, awaitingShipment, awaitingRepair, awaitingExternalInformation };
    }
}
