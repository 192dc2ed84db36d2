/*
 * Describes a user type with an id, name, description, permission flags, and default prefix and
 * name strings. User declares UserTypeId, UserTypePrefix, DefaultFirstName and DefaultLastName
 * under the same names, but nothing here links the two classes.
 */
namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class UserType
    {
        public int UserTypeId { get; set; }
        public string Name { get; set; }
        public string UserTypeDesc { get; set; }
        public bool IsRalvavexEmployee { get; set; }
        public bool CanMultipleRoles { get; set; }
        public bool CanMultipleAccess { get; set; }
        public bool CanDuplicateEmail { get; set; }
        public string UserTypePrefix { get; set; }
        public string DefaultFirstName { get; set; }
        public string DefaultLastName { get; set; }
    }
}
