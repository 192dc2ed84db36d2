/*
 * Pairs an audit role id with its role name.
 */
namespace Ralvavex.RenroZo.Audit.Model
{
    public class Role
    {
        public Role()
        {
        }
        public int AuditRoleId{get;set;}
        public string AuditRole{get;set;}
    }
}
