/*
 * Supplies one shared, fixed list of category names for running costs, held in a static array that
 * other code reads directly.
 */
using System;

namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public static class RunningCosts
    {
        /// <summary>
        /// Holds nine labels; an entry's index follows its position in this list.
        /// </summary>
        public static String[] categoryNames = new String[]
        {
            "Digital Tools",
            "Sonstiges",
            "Versicherung",
            "Steuerberatung",
            "Miete",
            "Personal",
            "Zinsen",
            "Verbrauchsgüter",
            "Versandkosten",
        };
    }
}
