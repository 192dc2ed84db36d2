/*
 * Holds a string value with a description, text and a selected flag; RoleValueDescription is the
 * integer-valued counterpart.
 */
namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class ValueDescription
    {
        public string Description { get; set; }
        public string Value { get; set; }
        public string text { get; set; }
        public bool IsSelected { get; set; }
    }
}
