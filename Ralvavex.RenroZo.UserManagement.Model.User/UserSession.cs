/*
 * Pairs a user id with an active flag; they default to zero and false.
 */
namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class UserSession
    {
        public int UserId { get; set; }
        public bool IsActive { get; set; }
    }
}
