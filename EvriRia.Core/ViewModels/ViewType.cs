/*
 * Five period choices: daily, weekly, monthly, last month and last week.
 */
namespace EvriRia.Core.ViewModels
{
  public enum ViewType
  {
    Daily,
    Weekly,
    Monthly,
    LastMonth,
    LastWeek
  }
}
