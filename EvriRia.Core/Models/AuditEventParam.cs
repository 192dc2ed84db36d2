/*
 * Wraps a single untyped value so it can be passed as one parameter object.
 */
namespace EvriRia.Core.Models
{
  public class AuditEventParam
  {
    public object Param { get; set; }
  }
}
