/*
 * Maps each cross-sell label to its price; the label text includes the same amount, so both must
 * change together.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.ConstsAndEnums.CustomerConsulting
{
    public class CrossSells
    {
        public static Dictionary<string, decimal> optionsPriceMatching = new Dictionary<string, decimal>
        {
            { "Schutzglas Installation 10€", 10 },
            { "Gerät polieren (silbener Rahmen) 20€", 20 }
            
        };
    }
}
