/*
 * Stores default settings (operator, date range, load type, sort order, report type and result
 * view) alongside UserId, CustId and Facility. The integer defaults read as zero when unset, and
 * nothing here validates them.
 */
namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class UserPreference
    {
        public int UserId { get; set; }
        public string CustId { get; set; }
        public string Facility { get; set; }
        public string DefaultOperator { get; set; }
        public int DefaultDateRange { get; set; }
        public int DefaultLoadType { get; set; }
        public string DefaultSortOrder { get; set; }
        public string DefaultReportType { get; set;}
        public string DefaultResultViewType { get; set; }
    }
}
