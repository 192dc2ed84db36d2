/*
 * Defines an audit type for a customer: daily and weekly targets, its category, the fields it
 * captures, a Procedure, and flags that enable salted audits, pass/fail scoring and item scanning.
 */
using System;
using System.Collections.Generic;


namespace Ralvavex.RenroZo.Audit.Model
{
    public class AuditType
    {
        public AuditType()
        {
        }
        public int TypeId{get;set;}
        public string CustId{get;set;}
        public string Description{get;set;}
        public decimal WeeklyTarget{get;set;}
        public decimal DailyTarget{get;set;}
        /// <summary>
        /// CategoryId and Category are separate values; nothing here keeps CategoryId in step with
        /// Category.AuditCategoryId.
        /// </summary>
        public int CategoryId { get; set; }
        public Category Category{get;set;}
        public List<Field> Fields { get; set; }
        public bool IsEditable{get;set;}
        public Procedure Procedure{get;set;}
        public int DataSource{get;set;}
        public String CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public String ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public bool SaltedEnable { get; set; }
        public bool PassFailEnable { get; set; }
        public string CategoryType { get; set; }
        public bool ItemScanEnable { get; set; }
        public bool DefaultTarget { get; set; }
    }
}
