/*
 * Serves both as search criteria and as a search result row for audits: paging bounds, customer,
 * facility, template and user selectors, text values such as auditee, auditor, material and
 * location, and status, result and dates. SearchResponse returns a list of Filter objects, so the
 * same type also carries rows back, with RowNumber, follow-up counts and parent references.
 */
using System;

namespace Ralvavex.RenroZo.Audit.Model
{
    public class Filter
    {
        public Filter()
        {
        }
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        public int TemplateId { get; set; }
        public string Facility { get; set; }
        public string CustId { get; set; }
        public int UserId { get; set; }
        public int AuditId { get;set;}
        public string AuditNumber { get; set; }
        public string AuditReference { get; set; }
        public string AuditTypeDescription { get; set; }
        public string TemplateName { get; set; }
        public string CategoryDescription { get; set; }
        public string Auditee { get; set; }
        public string Auditor { get; set; }
        public string Material { get; set; }
        public string LicensePlate { get; set; }
        public string OrderNumber { get; set; }
        public string HAWB { get; set; }
        public string Location { get; set; }
        public decimal AuditPoints { get; set; }
        public int StatusId { get; set; }
        public string Status { get; set; }
        public string Result { get; set; }
        public bool Salted { get; set; }
        /// <summary>
        /// StartDate and EndDate are strings while AuditDate and EndTime are DateTime, so the date
        /// range travels as text and its format is set by whoever fills it.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public DateTime AuditDate { get; set; }
        public string Environment { get; set; }
        public string CategoryFilter { get; set; }
        public bool FetchOnlyAsLeader { get; set; }
        public string Remarks { get; set; }
        public int FollowUp { get; set; }
        public DateTime EndTime { get; set; }
        public string CategoryTypeName { get; set; }
        public string ReviewerName { get; set; }
        /// <summary>
        /// CanAccess is an int, not a bool.
        /// </summary>
        public int CanAccess { get; set; }
        public int AuditorId { get; set; }
        public int FollowUpTemplateCount { get; set; }
        public int ParentTemplateId { get; set; }
        public string ParentTemplateName { get; set; }
        public int ParentAuditEventId { get; set; }
        public int RowNumber { get; set; }
        public int SurveyTaskId { get; set; }
        public string ParentAuditReference { get; set; }
          
    }
}
