/*
 * Matches UserFacility but lacks FacilityId and the Customers list, so it has no collection to
 * initialize; unset audit stamps read as null.
 */
using System;

namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class YmsUserFacility
    {
        public int UserId { get; set; }
        public string Facility { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedAt { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime? LastModifiedAt { get; set; }
        public string FacilityName { get; set; }
    }
}
