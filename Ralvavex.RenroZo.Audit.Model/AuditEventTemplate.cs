/*
 * Describes a reusable audit template: the customer and facility it belongs to, its audit type,
 * its leaders, notification list and questionnaire, and flags that switch behaviour such as
 * pass/fail, review skipping, confidentiality and mandatory files. A template can name a parent
 * through ParentTemplateId and ParentTemplateName, and ParentTemplateList holds further templates
 * of the same class, so the type nests within itself.
 */
using System;
using System.Collections.Generic;

namespace Ralvavex.RenroZo.Audit.Model
{
    public class AuditEventTemplate
    {
        public AuditEventTemplate()
        {
        }
        public int TemplateId { get; set; }
        public string Name { get; set; }
        public string CustId { get; set; }
        public string FacilityId { get; set; }
        /// <summary>
        /// AuditTypeId and AuditType are set separately; nothing here keeps the id equal to
        /// AuditType.TypeId.
        /// </summary>
        public int AuditTypeId { get; set; }
        public AuditType AuditType { get; set; }
        public List<AuditUser> Leaders { get; set; }
        public List<AuditUser> NotificationList { get; set; }
        public List<Question> Questionnaire { get; set; }
        public bool IsDisabled { get; set; }
        public bool IsEditable { get; set; }
        public String CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public String ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public bool DisableParent { get; set; }
        public bool PassFailEnable { get; set; }
        public bool EnableTemplate { get; set; }
        public int SurveyRuleId { get; set; }
        public bool IsSkipReview { get; set; }
        public string ReferenceUrl { get; set; }
        public bool IsConfidential { get; set; }
        public bool EmailForPassAudit { get; set; }
        public bool CopyLeaders { get; set; }
        public bool CopyNotificationList { get; set; }
        public List<AuditEventTemplate> ParentTemplateList { get; set; }
        public int ParentTemplateId { get; set; }
        public string ParentTemplateName { get; set; }
        public bool FileMandatory { get; set; }
        public bool IsQuickQuestionAdd { get; set; }
        public bool IsDirect { get; set; }
    }
}
