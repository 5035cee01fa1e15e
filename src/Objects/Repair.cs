/*
 * Plain data holder for one repair order; its Id is what RepairOrderHistory.RepairNumber refers
 * to.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Repair order of a device; Defects are kept in the table RepairDefect.
    /// </summary>
    public class Repair
    {
        public int Id { get; set; }
        public string CommentRefurbisher { get; set; }
        public string CommentArrivalOfGoods { get; set; }
        public string CommentExternal { get; set; }
        public double ExternalCosts { get; set; }
        public string State { get; set; }
        public string Type { get; set; }
        public bool PreviousExternalRepair { get; set; }
        public bool Waterdamage { get; set; }
        public bool AllNsysTestChecked { get; set; }
        public int CustomerId { get; set; }
        /// <summary>
        /// Null until set, because the list has no initializer, so code that adds defects must
        /// create it first.
        /// </summary>
        public List<string> Defects { get; set; }
    }
}
