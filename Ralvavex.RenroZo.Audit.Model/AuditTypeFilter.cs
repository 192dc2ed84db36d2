/*
 * Carries just two integers, a start index and an end index.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
	public class AuditTypeFilter
	{
		public int StartIndex { get; set; }
        public int EndIndex { get; set; }
	}
}
