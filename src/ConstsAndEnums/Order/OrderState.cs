/*
 * Order status labels as static strings, with AllValues listing all seven in declaration order.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.Order
{
    public class OrderState
    {
        public OrderState()
        {

        }
        public static string NewOrder = "Bestellt";
        public static string InFulfillment = "Im Fulfillment";
        public static string NoStorage = "Nicht lagernd";
        public static string NeedFurtherInformation = "Erwarte Information";
        public static string Shipped = "Versendet";
        public static string Canceled = "Storniert";
        public static string Completed = "Abgeschlossen";
        /// <summary>
        /// Built from the fields above, so it must stay below them or it would hold nulls.
        /// </summary>
        public static string[] AllValues = { NewOrder, InFulfillment, NoStorage, NeedFurtherInformation, Shipped, Canceled, Completed };

    }

}
