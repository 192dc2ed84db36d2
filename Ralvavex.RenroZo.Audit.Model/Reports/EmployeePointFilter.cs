/*
 * Holds a customer id, a date range as strings and a category type for the employee points report.
 */
namespace Ralvavex.RenroZo.Audit.Model.Reports
{
    public class EmployeePointFilter
    {

        public string CustomerId { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string CategoryType { get; set; }

    }
}
