/*
 * Lists holiday dates as "dd.MM" text (day, then month), with no year.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public static class BackMarketHolidayLogic
    {
        public static string[] holidayDays = new[] { "01.01", "07.04", "10.04", "01.05", "18.05", "29.05", "03.10", "25.12", "26.12" };
    }
}
