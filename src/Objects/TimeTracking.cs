using System;

namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Time a user spent on one task of a repair.
    /// </summary>
    public class TimeTracking
    {
        public int Id { get; set; }
        public string User { get; set; }
        public string Task { get; set; }
        public TimeSpan Time { get; set; }
        public DateTime DateCreated { get; set; }
        public int RepairId { get; set; }
    }
}
