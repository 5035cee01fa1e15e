/*
 * Lists the four purchase order states, from awaiting payment through in transit to done, plus a
 * problem state, collected in AllOptions.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.PurchaseOrder
{
    public class PurchaseOrderStatus
    {
        public static string AwaitingPayment = "Erwarte Bezahlung";
        public static string Sent = "Unterwegs";
        public static string Done = "Abgeschlossen";
        public static string Problem = "Problemfall";
        public static string[] AllOptions = { AwaitingPayment, Sent, Done, Problem };
    }
}
