/*
 * Label text recorded for one repair order history event.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.Repair
{
    public class RepairOrderHistoryEvent
    {
        public static string setFreeBuyBackOrder = "BuyBack ankauf bezahlt"; 
    }
}
