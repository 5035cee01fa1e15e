/*
 * Defines the four purchase-order status labels and lists them, in declaration order, in
 * AllOptions, which must stay below them.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.PurchaseOrder
{
    public class PurchaseOrderStatus
    {
        public static string AwaitingPayment = "Erwarte Bezahlung";
        public static string Sent = "Unterwegs";
        public static string Done = "Abgeschlossen";
        public static string Problem = "Problemfall";
        public static string[] AllOptions = new[] { AwaitingPayment, Sent, Done, Problem };
    }
}
