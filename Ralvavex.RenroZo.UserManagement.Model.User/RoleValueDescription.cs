/*
 * Mirrors ValueDescription, but with an integer Value and three nullable flags in place of
 * IsSelected.
 */
namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class RoleValueDescription
    {
        public string Description { get; set; }
        public int Value { get; set; }
        public string text { get; set; }
        /// <summary>
        /// These flags are nullable, so null stays distinct from false when a value was never set.
        /// </summary>
        public bool? IsActive { get; set; }
        public bool? IsExternal { get; set; }
        public bool? IsInternal { get; set; }
    }
}
