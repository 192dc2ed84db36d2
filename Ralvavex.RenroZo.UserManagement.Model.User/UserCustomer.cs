/*
 * Holds one customer and vendor pairing for a user, with names, an environment name, nullable
 * audit stamps and an IsChecked flag. User.UserCustomer and UserFacility.Customers are both lists
 * of this type.
 */
using System;

namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class UserCustomer
    {
        public int UserId { get; set; }
        public string CustId { get; set; }
        public string VendorId { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedAt { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime? LastModifiedAt { get; set; }
        public string CustName { get; set; }
        public string VendorName { get; set; }
        public string EnvironmentName { get; set; }
        public bool IsChecked { get; set; }
    }
}
