/*
 * Maps each requested service name to a processing duration and returns the largest one, so the
 * slowest service sets the estimate for the whole request. Durations are not added up, and
 * services that are not listed count the same as the shortest ones.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.CustomerConsulting
{
    public class TimeForProcessing
    {
        /// <summary>
        /// calculates D+X for CsutomerConsulting derived from Services.
        /// </summary>
        /// <param name="services"></param>
        /// <returns>Tage des dauerndes für bearbeitung </returns>
        public static int GetRepairTime(string[] services)
        {
            // Starting at 1 means an empty array still yields 1; a null array makes the foreach
            // throw a NullReferenceException.
            int maxTime = 1;
            foreach (string service in services)
            {
                int serviceTime;
                // Matching is exact and case-sensitive, so "akkutausch" misses its case and falls
                // through to the default.
                switch (service)
                {
                    case "Display Reparatur":
                    case "Face ID Reparatur":
                    case "Akkutausch":
                    case "Außenkamera Reparatur":
                    case "Frontkamera Reparatur":
                    case "Homebutton Reparatur":
                    case "Kameraglas Reparatur":
                    case "Hörmuschel Reparatur":
                        serviceTime = 1;
                        break;
                    case "Rückglas Reparatur":
                    case "Diagnose":
                    case "Rahmentausch":
                    case "Datenübertragung":
                        serviceTime = 2;
                        break;
                    case "Datenrettung":
                        serviceTime = 24;
                        break;
                    // Unlisted names, such as "Sonderfall" from AdditionalServices, count as 1.
                    default:
                        serviceTime = 1;
                        break;
                }


                // Update maxTime with the highest value
                if (serviceTime > maxTime)
                {
                    maxTime = serviceTime;
                }
            }
            // Example: {"Akkutausch", "Diagnose", "Datenrettung"} gives 1, then 2, then 24, so 24
            // is returned.
            return maxTime;
        }
    }
}
