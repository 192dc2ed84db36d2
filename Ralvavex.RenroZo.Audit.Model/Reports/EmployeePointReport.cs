/*
 * One report row: an auditee name and their audit points as a double.
 */
namespace Ralvavex.RenroZo.Audit.Model.Reports
{
    public class EmployeePointReport
    {

        public string AuditeeName { get; set; }
        public double AuditPoints { get; set; }
    }
}
