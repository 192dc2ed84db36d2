/*
 * Declares an empty type with no members.
 */
namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class UserRole
    {
    }
}
