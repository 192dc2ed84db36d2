/*
 * Holds a user's facility entry with audit stamps, a facility name and an integer id, plus a
 * customer list that the constructor creates empty. UserBuilding.Facilities and User.Facilities
 * are lists of this type, so nesting can run from building to facility to customer.
 */
using System;
using System.Collections.Generic;

namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class UserFacility
    {
        public UserFacility()
        {
            Customers = new List<UserCustomer>();
        }

        public int UserId { get; set; }
        public string Facility { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedAt { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime? LastModifiedAt { get; set; }
        public string FacilityName { get; set; }
        public int FacilityId { get; set; }
        public List<UserCustomer> Customers { get; set; }
    }
}
