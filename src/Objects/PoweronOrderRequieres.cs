/*
 * Plain data holders with no behaviour: SparePartInput, SparePartOutput and
 * MatchingTableSparePartSupplierLink each hold Modell and Part as strings. The output and matching
 * types add a Link, and only the matching type carries an integer MinQuantity.
 */
using EigenbelegToolAlpha.ConstsAndEnums;

namespace EigenbelegToolAlpha.Objects
{
    public class SparePartInput
    {
        public string Anzahl { get; set; }
        public string Modell { get; set; }
        public string Part { get; set; }
        public string Status { get; set; }
        public string LastEditedTime { get; set; }

        public string Note { get; set; }


    }

    public class SparePartOutput
    {
        public string Anzahl { get; set; }
        public string Modell { get; set; }
        public string Part { get; set; }
        public string Link { get; set; }
    }
    public class MatchingTableSparePartSupplierLink
    {
        public string Modell { get; set; }
        public string Part { get; set; }
        public string Link { get; set;  }
        public int MinQuantity { get; set; }
    }
}
