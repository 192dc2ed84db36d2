/*
 * Holds two strings with no behavior; UserAccessGroup declares the same two property names
 * separately.
 */
namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class EmailGroup
    {
        public string EmailGroupName { get; set; }
        public string EmailGroupUrl { get; set; }
    }
}
