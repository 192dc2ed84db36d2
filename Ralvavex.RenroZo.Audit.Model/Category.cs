/*
 * Describes an audit category with its name, private flag and creator; UseresInAccess lists the
 * CategoryMapping entries that tie users to it. IsPrivate is stored as a string, not a bool.
 */
using System;
using System.Collections.Generic;

namespace Ralvavex.RenroZo.Audit.Model
{

    public class Category
    {
        public Category()
        {
          
          
        }
        public int AuditCategoryId { get; set; }
        public string AuditCategoryName { get; set; }
        public string IsPrivate { get; set; }
        public string CreatedBy { get; set; }
        public DateTime created { get; set; }
        public List<CategoryMapping> UseresInAccess { get; set; }
        public string CategoryTypeName { get; set; }
    }
}
