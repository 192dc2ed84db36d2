/*
 * Wraps the outcome of an operation: a numeric status taken from StatusCode, an optional return
 * value, and success, warning or failure text. Two constructors fill SuccessMessage and
 * WarningMessage and the other two fill only FailureMessage, leaving the remaining messages null;
 * none of them checks that the StatusCode passed matches the kind of message given.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
    public sealed class AuditResponse
    {

        public AuditResponse(StatusCode StatusCode, string successMsg, string warningMsg)
        {
            // Stores the enum as its integer, so SUCCESS becomes 1, WARNING 2 and FAILURE 3.
            Status = (int)StatusCode;
            SuccessMessage = successMsg;
            WarningMessage = warningMsg;
        }


        public AuditResponse(StatusCode StatusCode, object returnValue, string successMsg, string warningMsg)
        {
            Status = (int)StatusCode;
            ReturnValue = returnValue;
            SuccessMessage = successMsg;
            WarningMessage = warningMsg;
        }


        public AuditResponse(StatusCode StatusCode, string failureMsg)
        {
            Status = (int)StatusCode;
            FailureMessage = failureMsg;
        }
        public AuditResponse(StatusCode StatusCode, object returnValue, string failureMsg)
        {
            Status = (int)StatusCode;
            ReturnValue = returnValue;
            FailureMessage = failureMsg;
        }
        public int Status { get; set; }
        public object ReturnValue { get; set; }
        public string SuccessMessage { get; set; }
        public string WarningMessage { get; set; }
        public string FailureMessage { get; set; }


    }

    public enum StatusCode
    { 
      SUCCESS = 1,
      WARNING = 2,
      FAILURE = 3,
    }

}
