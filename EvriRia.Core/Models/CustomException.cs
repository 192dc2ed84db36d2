/*
 * A plain data record describing an error to log: reference number, optional user id, client
 * details, time, details, stack trace and module. IAuditService.LogError takes it.
 */
namespace EvriRia.Core.Models
{
  public class CustomException
    {
        public string ReferenceNumber { get; set; }

        public int? UserId { get; set; }

        public string UserAgent { get; set; }

        public string ExceptionDateTime { get; set; }

        public string ExceptionDetails { get; set; }

        public string StackTrace { get; set; }

        public bool IsClientSide { get; set; }

        public string BrowserVersion { get; set; }

        public int TimeZoneOffSet { get; set; }

        public string Module { get; set; }
    }
}
