/*
 * A menu tree node: a title plus child entries, null until set.
 */
using System.Collections.Generic;

namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class UserMenu
    {
        public string Title { get; set; }
        public List<UserMenu> SubMenu { get; set; }
    }
}
