/*
 * A Detail subtype flagging rows whose ActualQty strictly exceeds ExpectedQty; equal quantities
 * give false.
 */
using Ralvavex.RenroZo.Audit.Model;
namespace EvriRia.Core.Models
{
  public class FormattedDetail : Detail
  {
    public bool IsActualAboveExpected => ActualQty > ExpectedQty;

  }
}
