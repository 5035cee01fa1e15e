/*
 * Service labels, plus a lookup that turns a set of repair service names into one processing time.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.CustomerConsulting
{
    public class IxritorServices
    {
        public static string purchaseService = "Ankauf";
        public static string saleService = "Verkauf";
        public static string repairService = "Reparatur";
        public static string[] allServices = new string[] { purchaseService, saleService, repairService };
    }

    public class TimeForProcessing
    {
        /// <summary>
        /// Returns the largest per-service time rather than a sum, e.g. {"Akkutausch", "Rückglas
        /// Reparatur", "Datenrettung"} gives max(1, 2, 24) = 24.
        /// </summary>
        public static int GetRepairTime(string[] services)
        {
            // Starting at 1 makes an empty array return 1, and unlisted names fall to the default
            // arm, which is also 1, so the result is never below 1. A null array throws when the
            // loop starts.
            int maxTime = 1;

            foreach (var service in services)
            {
                int currentServiceTime = service switch
                {
                    "Display Reparatur" or "Akkutausch" or "Außenkamera Reparatur" or "Frontkamera Reparatur" or "Homebutton Reparatur" or "Face ID Reparatur" or "Kameraglas Reparatur" or "Hörmuschel Reparatur" => 1,
                    "Rückglas Reparatur" or "Diagnose" or "Rahmentausch" or "Datenübertragung" => 2,
                    "Datenrettung" => 24,
                    _ => 1
                };

                if (currentServiceTime > maxTime)
                {
                    maxTime = currentServiceTime;
                }
            }

            return maxTime;
        }
    }
}
