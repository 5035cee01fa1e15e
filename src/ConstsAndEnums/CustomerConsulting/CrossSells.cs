/*
 * Static lookup data: add-on options with their prices, and the service type names gathered into
 * one array.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.ConstsAndEnums.CustomerConsulting
{
    public class CrossSells
    {
        public CrossSells() { }

        /// <summary>
        /// The price appears twice, once in the label text and once as the decimal (10€ and 10m),
        /// so edit both together.
        /// </summary>
        public static Dictionary<string, decimal> optionsPriceMatching = new Dictionary<string, decimal>
        {
            { "Schutzglas Installation 10€", 10m },
            { "Gerät polieren (silbener Rahmen) 20€", 20m }
        };
    }
    public class IxritorServices
    {
        public IxritorServices()
        {

        }
        static public string purchaseService = "Ankauf";
        static public string saleService = "Verkauf";
        static public string repairService = "Reparatur";

        static public string[] allServices = { purchaseService, saleService, repairService };
    }
}
