/*
 * Asks for one audit event to be emailed as Excel or Pdf; EmailList is a single string rather than
 * a list.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
    public class EmailAuditRequest
    {
        public int AuditEventId { get; set; }
        public EmailOutputType EmailOutputType { get; set; }
        public string EmailList { get; set; }
        public string RequestedBy { get; set; }
        public string RequestFrom { get; set; }
    }
}
