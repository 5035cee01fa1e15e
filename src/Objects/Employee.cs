/*
 * Describes an employee, with an overtime balance held as a TimeSpan and a fixed number of hours
 * per month.
 */
namespace EigenbelegToolAlpha.Objects
{
    public class Employee
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public bool HasOvertimeAccount { get; set; }
        public System.TimeSpan OverTimeBalance { get; set; }
        public decimal FixHoursPerMonth { get; set; }
    }
}
