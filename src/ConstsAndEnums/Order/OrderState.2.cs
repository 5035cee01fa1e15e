/*
 * Order state labels stored as strings; AllValues copies them in workflow order when the type
 * initializes. Reassigning a field afterwards does not change the array.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.Order
{
    public class OrderState
    {
        public static string NewOrder = "Bestellt";
        public static string InFulfillment = "Im Fulfillment";
        public static string NoStorage = "Nicht lagernd";
        public static string NeedFurtherInformation = "Erwarte Information";
        public static string Shipped = "Versendet";
        public static string Canceled = "Storniert";
        public static string Completed = "Abgeschlossen";
        public static string[] AllValues = new[] { NewOrder, InFulfillment, NoStorage, NeedFurtherInformation, Shipped, Canceled, Completed };
    }
}
