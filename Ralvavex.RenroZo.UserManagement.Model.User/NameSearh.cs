/*
 * Data holder for a named search entry: criteria and category strings, owner ids, a creation time,
 * and a set of scheduling fields. The class enforces no rule that ties IsScheduled to the schedule
 * fields.
 */
using System;

namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class NameSearch
    {
        public int SearchId { get; set; }
        public string SearchName { get; set; }
        public string SearchDesc { get; set; }
        public string Criteria { get; set; }
        public string Category { get; set; }
        public int UserId { get; set; }
        public string CustId { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool IsScheduled { get; set; }
        public int ScheduleTypeId { get; set; }
        /// <summary>
        /// ScheduleStartDate and ScheduleEndDate are non-nullable, so an unset value reads as
        /// DateTime.MinValue, not null.
        /// </summary>
        public DateTime ScheduleStartDate { get; set; }
        public DateTime ScheduleEndDate { get; set; }
        public string EmailIds { get; set; }
        public string ScheduledTime { get; set; }
        public int ScheduledDate { get; set; }
        public int ScheduledHourlyFrequency { get; set; }
        public string ScheduledDays { get; set; }
    }
}
