/*
 * Dashboard holds one row of per-template counts: audits in progress, passed, failed, submitted,
 * in review and in total, alongside the template's type, category and targets.
 * DashboardAuditorSummary holds per-auditor figures, a completion count and a rate. The two
 * classes share no state.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
    public class Dashboard
    {
        public Dashboard()
        {}
        public int TemplateId { get; set; }
        public int AuditTypeId { get; set; }
        public int AuditCategoryId { get; set; }
        public string TypeName { get; set; }
        /// <summary>
        /// Targets are ints here while AuditType keeps WeeklyTarget and DailyTarget as decimals, so
        /// a fractional target cannot be held in this class.
        /// </summary>
        public int TypeWeeklyTarget { get; set; }
        public int TypeDailyTarget { get; set; }
        public string TemplateName { get; set; }
        public int ReviewInProgress { get; set; }
        public int CountInProgress { get; set; }
        public int CountPass { get; set; }
        public int CountFailed { get; set; }
        public int CountTotal { get; set; }
        public bool IsTemplateActive { get; set; } 
        public string CategoryTypeName { get; set; }
        public int PendingTasks { get; set; }
        public int FollowUp { get; set; }
        public int CountSubmitted { get; set; }
        public int ReviewSignOff { get; set; }
        public int FollowUpTemplateCount { get; set; }
        public bool IsConfidential { get; set; }
        public int SurveyTaskId { get; set; }
    }

    public class DashboardAuditorSummary
    {
        public DashboardAuditorSummary()
        {
        }
        public int ObserverId { get; set; }
        public string Auditor { get; set; }
        public int AuditsCompleted { get; set; }
        public decimal AuditsPerMinute { get; set; }
	}
}
