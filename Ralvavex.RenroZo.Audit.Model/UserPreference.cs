/*
 * Stores a user's default customer id and facility.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
	public class UserPreference
	{
		public int UserId { get; set; }
		public string DefaultCustId { get; set; }
        public string DefaultFacility { get; set; }
	}
}
