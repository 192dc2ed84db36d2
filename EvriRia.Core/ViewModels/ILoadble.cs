/*
 * Declares two void methods, IsLoaded and KillMe, each taking a single boolean.
 */
namespace EvriRia.Core.ViewModels
{
  public interface ILoadble
  {
    void IsLoaded(bool isLoaded);
    void KillMe(bool killme);
  }
}
