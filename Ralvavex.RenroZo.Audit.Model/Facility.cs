/*
 * Declares AuditUser: a user's id, login id, name, role id and Role, active flag as a string,
 * email, facility, and flags for failed-audit alerts and PDF email groups.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
    public class AuditUser
    {
        public AuditUser()
        {
        }
        public int AuditUserId { get;set;}
        public string UserNameId{get;set;}
        public string Name{get;set;}
        public int AuditRoleId{get;set;}
        public Role Role{get;set;}
        public string Active{get;set;}
        public string Email{get;set;}
        public string Facility{get;set;}
        public bool IsFailedAuditAlertUser { get; set; }
        public bool IsInPdfAutoEmailGroup { get; set; }
        public bool IsInPdfManualEmailGroup { get; set; }
        public string CompanyHireDate { get; set; }
    }
}
