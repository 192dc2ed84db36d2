/*
 * Holds a user's building entry with audit stamps and a nested facility list that the constructor
 * creates empty.
 */
using System;
using System.Collections.Generic;

namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class UserBuilding
    {
        public UserBuilding()
        {
            Facilities = new List<UserFacility>();
        }

        public int UserId { get; set; }
        public string GLId { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedAt { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime? LastModifiedAt { get; set; }
        public string Building { get; set; }
        public List<UserFacility> Facilities { get; set; }

        /// <summary>
        /// This read-only alias returns GLId on every read, so it changes whenever GLId changes and
        /// cannot be set on its own.
        /// </summary>
        public string TypeaheadId { get { return GLId; } }
    }
}
