/*
 * Adds an environment name to the request parameters that GetSynapseData takes.
 */
using Ralvavex.RenroZo.Audit.Model;
namespace EvriRia.Core.Models
{
  public class ProcRequestParamExt : ProcRequestParam
  {
    public string Environement { get; set; }
  }
}
