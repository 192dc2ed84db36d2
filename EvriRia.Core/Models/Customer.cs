/*
 * A customer record as returned by the audit service. FormattedCustId appends '- (CustId)' when an
 * id exists, so Name 'North' with CustId '12' gives 'North- (12)', and an empty id gives just
 * 'North'.
 */
using System;

namespace EvriRia.Core.Models
{
  public class Customer
    {
        public string CustId { get; set; }
        public string Name { get; set; }
        public string EnvironmentName { get; set; }
        public string VendorId { get; set; }
        public bool IsDefault { get; set; }
        public DateTime CreateDate { get; set; }
        public string CreatedBy { get; set; }
        public bool InventoryWebAccess { get; set; }
        public DateTime ChangeDate { get; set; }
        public string ChangedBy { get; set; }
        public bool IsActive { get; set; }
        public string ReportType { get; set; }
        public string FormattedCustId => Name + (string.IsNullOrEmpty(CustId) ? "" : $"- ({CustId})");

    }
}
