/*
 * Holds one survey task for a user, with supervisor, survey rule, template, type, status, score,
 * hire details and a due date. DueDateUtc is the only derived value.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
    public class SurveyTask
    {
        public SurveyTask() { }
        public int SurveyTaskId { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string SuperVisorId { get; set; }
        public string SuperVisorEmail { get; set; }
        public int SurveyRuleId { get; set; }
        public string SurveyRuleName { get; set; }
        public int AuditStatusId { get; set; }
        public int AuditTemplateId { get; set; }
        public int AuditTypeId { get; set; }
        public string CompanyHireDate { get; set; }
        public string CustId { get; set; }
        public string Facility { get; set; }
        public int HireDays { get; set; }
        public string RuleDisplayName { get; set; }
        public string TemplateName { get; set; }
        public string AuditStatus { get; set; }
        public int AuditScore { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public System.DateTime DueDate { get; set; }

        public string DueDateUtc { 
            // Converts DueDate to UTC, treating a Local or Unspecified Kind as local time, then
            // formats it as a short date in the current culture, so the shown date can differ from
            // DueDate's local calendar date.
            get { return this.DueDate.ToUniversalTime().ToShortDateString(); } 
        }
        public int CanAccess { get; set; }

    }
}
