/*
 * Names the three payment methods as stored text. AllOptions must stay below the fields, since
 * static initializers run in textual order.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.PurchaseOrder
{
    public class PurchaseOrderPaymentMethod
    {
        public static string PayPal = "PayPal";
        public static string BankTransfer = "Banküberweisung";
        public static string Kleinanzeigen = "Kleinanzeigen";
        public static string[] AllOptions = new[] { PayPal, BankTransfer, Kleinanzeigen };
    }
}
