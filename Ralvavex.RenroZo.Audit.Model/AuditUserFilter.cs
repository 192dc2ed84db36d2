/*
 * Holds audit user search values matching AuditUser's id, name, role, active flag, email and
 * facility, plus start and end indexes.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
	public class AuditUserFilter
	{
		public int AuditUserId { get; set; }
		public string Name { get; set; }
		public int AuditRoleId { get; set; }
		public string Active { get; set; }
		public string Email { get; set; }
		public string Facility { get; set; }
		public int StartIndex { get; set; }
        public int EndIndex { get; set; }
	}
}
