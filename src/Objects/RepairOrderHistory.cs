using System;

namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// One event in the history of a repair; RepairNumber is the Id of the Repair row.
    /// </summary>
    public class RepairOrderHistory
    {
        public int Id { get; set; }
        public int RepairNumber { get; set; }
        public string Event { get; set; }
        public string MadeByUser { get; set; }
        public DateTime Time { get; set; }
    }
}
