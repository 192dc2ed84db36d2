namespace Ralvavex.RenroZo.Audit.Model
{
	/// <summary>
	/// This class defines a test request parameters to be passed to test
	/// the execution of a user defined stored procedure.
	/// </summary>
    public class ProcRequestParam
    {
        public ProcRequestParam()
        {
        }
        /// <summary>
        /// Members use lower camel case, unlike most models here, so renaming them changes any
        /// name-based mapping.
        /// </summary>
        public AuditType auditType { get; set; }
        public string custId { get; set; }
        public string facility { get; set; }
    }
}
