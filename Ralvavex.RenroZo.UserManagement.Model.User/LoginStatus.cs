/*
 * Bundles a User, a token string, a boolean, an HttpStatusCode and a message; System.Net is
 * imported only for HttpStatusCode.
 */
using System.Net;

namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class LoginStatus
    {
        public User User { get; set; }
        public string Token { get; set; }
        public bool Status { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public string Message { get; set; }
    }
}
