/*
 * Holds the same id, criteria, category, user, customer and creation-time fields as NameSearch,
 * but without the name or scheduling fields; no logic.
 */
using System;

namespace Ralvavex.RenroZo.UserManagement.Model.User
{
    public class RecentSearch
    {
        public int SearchId { get; set; }
        public string Criteria { get; set; }
        public string Category { get; set; }
        public int UserId { get; set; }
        public string CustId { get; set; }
        public DateTime CreatedAt { get; set; }
    }
}
