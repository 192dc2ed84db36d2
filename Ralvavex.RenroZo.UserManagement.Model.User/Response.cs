/*
 * Pairs a message string with a success flag and only stores them.
 */
namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class Response
    {
        public string Message { get; set; }
        public bool Success { get; set; }
    }
}
