using System;

namespace EigenbelegToolAlpha.Entities
{
    /// <summary>
    /// A comment posted by an employee on a work claim (table WorkClaimComments, PostedBy = EmployeeId).
    /// </summary>
    public class WorkClaimComment
    {
        public int Id { get; set; }
        public int WorkClaimId { get; set; }
        public int EmployeeId { get; set; }
        public string Comment { get; set; }
        public DateTime Date { get; set; }
    }
}
