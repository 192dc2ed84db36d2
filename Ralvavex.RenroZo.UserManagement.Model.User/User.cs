/*
 * Gathers one account's identity, login counters, flags, audit fields and its related lists of
 * menus, roles, campuses, buildings, facilities, customers, access levels and access groups into
 * one object with no methods. Only the constructor does any work: it creates five of the lists
 * empty and leaves the other reference members null until a caller sets them.
 */
using System;
using System.Collections.Generic;

namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class User
    {
        /// <summary>
        /// Creating these five lists up front lets callers add to them without a null check;
        /// Campuses, Buildings, Facilities and Routes are not created here and stay null until
        /// assigned.
        /// </summary>
        public User()
        {
            Menu = new List<UserMenu>();
            UserAccessLevels = new List<UserAccessLevel>();
            Roles = new List<UserRole>();
            UserCustomer = new List<UserCustomer>();
            UserAccessGroups = new List<UserAccessGroup>();
        }

        public int UserId { get; set; }
        public string UserName { get; set; }
        public byte[] Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public bool IsActive { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// This is non-nullable, so when it is never set it reads as DateTime.MinValue, not null.
        /// </summary>
        public DateTime LastLoginDateTime { get; set; }
        /// <summary>
        /// This class does not compare FailedLogonAttemptCount with MaxLogonAttempt, and it does
        /// not set IsLocked; the counters and the flag are plain values.
        /// </summary>
        public int FailedLogonAttemptCount { get; set; }
        public bool ForcePasswordReset { get; set; }
        public bool CanCancelOrders { get; set; }
        public bool CancelOnly { get; set; }
        public bool ReportAccess { get; set; }
        public string ReportEmail { get; set; }
        public bool IsPortalUser { get; set; }
        public bool IsRalvavexEmployee { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedAt { get; set; }
        public string DefaultRoute { get; set; }
        public List<UserMenu> Menu { get; set; }
        public string[] Routes { get; set; }
        public List<UserRole> Roles { get; set; }
        public List<UserCampus> Campuses { get; set; }
        public List<UserBuilding> Buildings { get; set; }
        public List<UserFacility> Facilities { get; set; }
        public List<UserCustomer> UserCustomer { get; set; }
        public List<UserAccessLevel> UserAccessLevels { get; set; }
        public bool IsLocked { get; set; }
        public string RoleDetails { get; set; }
        public string DefaultCustomer { get; set; }
        public string CustomerDetails { get; set; }
        public int UserCreationStatus { get; set; }
        public string text { get; set; }
        public int TotalRecCount { get; set; }
        public bool IsLocalUser { get; set; }
        public int UserTypeId { get; set; }
        /// <summary>
        /// This is typed as IList while the other collections are List, so an array can be assigned
        /// here, and calling Add on that array would throw NotSupportedException.
        /// </summary>
        public IList<UserAccessGroup> UserAccessGroups { get; set; }
        public string OvationUserPassword { get; set; }
        public Byte[] EncryptedPassword { get; set; }
        public string Message { get; set; }
        public bool IsSynapseUser { get; set; }
        public string SecondaryEmail { get; set; }
        public bool IsEmailSearch { get; set; }
        /// <summary>
        /// The constructor leaves this null, so any reader has to check it before use.
        /// </summary>
        public EULA EULA { get; set; }
        public int MaxLogonAttempt { get; set; }
        public string UserTypePrefix { get; set; }
        public string DefaultFirstName { get; set; }
        public string DefaultLastName { get; set; }
        public int TokenExpiryInSeconds { get; set; }
    }
}
