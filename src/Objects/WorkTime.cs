using System;

namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// One shift of an employee.
    /// </summary>
    public class WorkTime
    {
        public int Id { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int EmployeeId { get; set; }
    }
}
