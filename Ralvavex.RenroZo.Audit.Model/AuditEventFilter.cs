/*
 * Pairs a customer id and name with a facility id and name, all held as strings.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
	public class CustFacilityInfo
	{
		public string CustId { get; set; }
		public string CustomerName { get; set; }
		public string FacilityId { get; set; }
		public string FacilityName { get; set; }
	}
}
