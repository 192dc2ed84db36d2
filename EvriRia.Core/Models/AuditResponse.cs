/*
 * The result returned by SaveAudit and UpdateAuditReviewComment: a numeric status, the audit
 * event, and success, warning or failure text.
 */
using Ralvavex.RenroZo.Audit.Model;

namespace EvriRia.Core.Models
{
  public class AuditResponse
  {
    public int Status { get; set; }
    public AuditEvent ReturnValue { get; set; }
    public string SuccessMessage { get; set; }
    public string WarningMessage { get; set; }
    public string FailureMessage { get; set; }
  }
}
