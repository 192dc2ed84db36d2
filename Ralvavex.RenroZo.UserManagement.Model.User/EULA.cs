/*
 * Plain holder of an integer id and two strings; the User.EULA property that refers to it starts
 * null.
 */
namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class EULA
    {
        public int EulaId { get; set; }
        public string Version { get; set; }
        public string Language { get; set; }
    }
}
