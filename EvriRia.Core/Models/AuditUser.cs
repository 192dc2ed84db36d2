/*
 * An audit user subtype whose ToString returns Name, so string conversions and list displays show
 * it.
 */
namespace EvriRia.Core.Models
{
  public class AuditUser : Ralvavex.RenroZo.Audit.Model.AuditUser
  {
    public override string ToString()
    {
      return Name;
    }
  }
}
