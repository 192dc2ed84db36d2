/*
 * Carries the user name and password that the authenticate route reads.
 */
namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class Credential
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
