/*
 * Reports one template copy for a customer and facility: whether it succeeded, the template and
 * matched template ids, leader and notification counts, and a message.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
    public class CopyTemplateStatus
    {
        public string CustId { get; set; }
        public string Facility { get; set; }
        public bool Success { get; set; }
        public int TemplateId { get; set; }
        public int MatchTemplateId { get; set; }
        public bool MatchTemplateFound { get; set; }
        public int LeadersCount { get; set; }
        public int NotificationCount { get; set; }
        public string Message { get; set; }
    }
}
