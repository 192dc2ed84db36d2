/*
 * Carries five strings and one integer with no logic; every property is read-write and starts as
 * null or zero.
 */
namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class FacilityBuilding
    {
        public string Facility { get; set; }
        public string Name { get; set; }
        public int EnvironmentId { get; set; }
        public string BuildingCode { get; set; }
        public string ProfitCenter { get; set; }
        public string EnvironmentName { get; set; }
    }
}
