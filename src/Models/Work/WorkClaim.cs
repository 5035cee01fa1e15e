using System;

namespace EigenbelegToolAlpha.Models.Work
{
    /// <summary>
    /// Claim represents a claim of committed work.
    /// </summary>
    public class WorkClaim
    {
        /// <summary>
        /// Gets or sets the unique identifier for this claim.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Gets or sets the task description associated with the work claim.
        /// </summary>
        public string Task { get; set; }
        /// <summary>
        /// Gets or sets the reason for the specified process or action.
        /// </summary>
        public string Reason { get; set; }
        /// <summary>
        /// Gets or sets the comment associated with the object.
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// Gets or sets the date and time when the object was created.
        /// </summary>
        public DateTime DateCreated { get; set; }
        /// <summary>
        /// DateCreated under the name of the table column "Date".
        /// </summary>
        public DateTime Date { get => DateCreated; set => DateCreated = value; }
        /// <summary>
        /// Gets or sets the ID of the employee associated with the work claim.
        /// </summary>
        public int EmployeeId { get; set; }
        /// <summary>
        /// Gets or sets the ID of the repair associated with the work claim.
        /// </summary>
        public int RepairId { get; set; }
        /// <summary>
        /// Gets or sets whether the employee has read the work claim.
        /// </summary>
        public bool IsRead { get; set; }
    }
}
