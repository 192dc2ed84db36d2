/*
 * The stages of an audit event, numbered from 1: in progress, submitted, in review, completed.
 */
namespace EvriRia.Core.ViewModels
{
  public enum AuditEventStatus
    {
        InProgress = 1,
        Submitted,
        InReview,
        Completed
    }
}
