/*
 * Defines an access group and the key-value properties attached to it as two plain data classes;
 * the group keeps its properties in a list that its constructor creates empty. UserAccessLevel
 * derives from the group class, so every group field and the empty Properties list also come with
 * each access level.
 */
using System.Collections.Generic;

namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    /// <summary>
    /// Has both a string value slot and an integer value slot; IsInt is a separate flag, and
    /// nothing in this class keeps it in step with which slot is filled.
    /// </summary>
    public class UserAccessGroupProperty
    {
        public int AccessGroupId { get; set; }
        public int AccessLevelId { get; set; }
        public int AccessGroupPropertyId { get; set; }
        public int UserId { get; set; }
        public string AccessGroupPropertyName { get; set; }
        public string AccessGroupPropertyDesc { get; set; }
        public string AccessGroupPropertyKey { get; set; }
        public string AccessGroupPropertyType { get; set; }
        public string AccessGroupPropertyStrVal { get; set; }
        public int AccessGroupPropertyIntVal { get; set; }
        public bool IsInt { get; set; }
    }

    public class UserAccessGroup
    {
        /// <summary>
        /// Because Properties starts as an empty list, a new group can be iterated right away
        /// without a null check.
        /// </summary>
        public UserAccessGroup()
        {
            Properties = new List<UserAccessGroupProperty>();
        }
        public int AccessGroupId { get; set; }
        public string AccessGroupName { get; set; }
        public string AccessGroupDesc { get; set; }
        public string AccessGroupKey { get; set; }
        public string AccessGroupErrorPath { get; set; }
        public string AccessGroupUnauthorizedPath { get; set; }
        public string GroupImagePath { get; set; }
        public int GroupPriority { get; set; }
        public bool AllowMultipleAccessLevels { get; set; }
        public IList<UserAccessGroupProperty> Properties { get; set; }
        public int DisplayHierarchy { get; set; }
        public string IsMobileEnabled { get; set; }
        public string EmailGroupName { get; set; }
        public string EmailGroupUrl { get; set; }
    }
}
