/*
 * The filter passed to GetTaskForUser: customer, facility, user and audit template.
 */
namespace EvriRia.Core.Models
{
  public class UserTask
  {
    public string CustId { get; set; }
    public string Facility { get; set; }
    public string UserId { get; set; }
    public int AuditTemplateId { get; set; }
  }
}
