/*
 * Extends UserAccessGroup with per-user access fields, customer and facility strings, flags and
 * audit stamps, so each access level also carries all the group fields and gets an empty
 * Properties list from the base constructor.
 */
using System;

namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class UserAccessLevel  : UserAccessGroup
    {
        public int UserId { get; set; }
        public int AccessId { get; set; }
        public string AccessKey { get; set; }
        public string AccessName { get; set; }
        public string DefaultRoute { get; set; }
        public bool CanSwitchAccess { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// These audit times are nullable here, unlike User.CreatedAt, so an unset time reads as
        /// null.
        /// </summary>
        public DateTime? CreatedAt { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime? LastModifiedAt { get; set; }
        public string CustId { get; set; }
        public string Facility { get; set; }
        public string InactiveHost { get; set; }
        public bool IsWebFocusUserCreated { get; set; }
        public bool IsDefaultAccess { get; set; }
    }
}
