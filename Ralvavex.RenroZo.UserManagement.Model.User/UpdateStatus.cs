/*
 * Has the same Success and Message pair as Response plus one more boolean, without deriving from
 * Response.
 */
namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class UpdateStatus
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public bool IsRalvavexEmployee { get; set; }
    }
}
