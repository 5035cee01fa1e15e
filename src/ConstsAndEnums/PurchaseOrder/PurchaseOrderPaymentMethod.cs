/*
 * Names three payment methods; AllOptions captures their values once at type initialization, so
 * later reassigning a field leaves the array unchanged.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.PurchaseOrder
{
    public class PurchaseOrderPaymentMethod
    {
        public static string PayPal = "PayPal";
        public static string BankTransfer = "Banküberweisung";
        public static string Kleinanzeigen = "Kleinanzeigen";

        public static string[] AllOptions = { PayPal, BankTransfer, Kleinanzeigen };
    }
}
