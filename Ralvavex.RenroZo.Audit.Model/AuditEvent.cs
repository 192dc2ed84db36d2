/*
 * Holds one audit run as plain settable data: who ran it, for which customer and facility, from
 * which template and type, the questions and line details captured, review and signature data, and
 * timing and audit trail values. The only logic is in AuditResult, which reports "P" whenever no
 * result string has been set. AuditEventDetails adds display names and a survey rule id on top of
 * the same data, so any code that takes an AuditEvent also accepts the detailed form.
 */
using System;
using System.Collections.Generic;

namespace Ralvavex.RenroZo.Audit.Model
{
    public class AuditEvent
    {
        public AuditEvent()
        {
        }
        public int AuditId{get;set;}
        public string AuditReference{get;set;}
        public string CustId{get;set;}
        public string Facility{get;set;}
        public int TemplateId{get;set;}
        public string TemplateName{get;set;}
        public AuditType Type{get;set;}
        public AuditUser Auditor{get;set;}
        public List<AuditUser> Leaders{get;set;}
        public List<AuditUser> EmailGroups{get;set;}
        public List<AuditUser> Auditee { get; set; }
        public DateTime AuditDate { get; set; }
        public Decimal AuditPoints { get; set; }
        public int StatusId{get;set;}
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime LastSaveTime { get; set; }
        /// <summary>
        /// Holds a single AuditReview object, not a collection, despite the plural name.
        /// </summary>
        public AuditReview Reviews { get; set; }
        /// <summary>
        /// Plain int, so an event with no parent reads as 0 rather than null.
        /// </summary>
        public int ParentAuditEventId{get;set;}

        /// <summary>
        /// Backing field for AuditResult; stays null until the setter runs.
        /// </summary>
        string result;
        public string AuditResult
        {
            get 
            {
                // Null and empty both count as unset, so assigning "" still reads back as "P"; any
                // other value, such as "F", reads back unchanged.
                if (string.IsNullOrEmpty(result))
                    return "P";
                else
                    return result;
            }
            set 
            {
                result = value;
            }
        }
        public bool Salted{get;set;}
        public List<Detail> Details { get; set; }
        public List<Question> Questionnaire { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public string ReviewerName { get; set; }
        public string ReferenceUrl { get; set; }
        public bool FileMandatory { get; set; }
        public int SurveyTaskId{ get; set; }    
    }
    public class AuditEventDetails : AuditEvent
    {
        public AuditEventDetails()
        {
            
        }
        public string AuditorName { get; set; }
        public string AuditeeName { get; set; }
        public string CustomerName { get; set; }
        public string FacilityName { get; set; }
		public int SurveyRuleId { get; set; }
    }
}
