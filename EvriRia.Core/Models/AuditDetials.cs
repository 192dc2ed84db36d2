/*
 * A Detail subtype that adds a settable flag and a check that ActualQty strictly exceeds
 * ExpectedQty.
 */
using Ralvavex.RenroZo.Audit.Model;
namespace EvriRia.Core.Models
{
  public class AuditDetials : Detail
  {
    public bool Ismetrialvisble { get; set; }
    public bool IsActualAboveExpected => ActualQty > ExpectedQty;
  }
}
