/*
 * Three empty view models deriving from BaseViewModel, one per period; they add no state or
 * behaviour beyond the base class.
 */
using MvvmCross.Core.ViewModels;
using EvriRia.Core.Models;
using MvvmCross.Platform;
namespace EvriRia.Core.ViewModels
{
    public class DailyViewModel : BaseViewModel
    {
        public DailyViewModel()
        { }
    }
    public class WeeklyViewModel : BaseViewModel
    {

        public WeeklyViewModel()
        { }
    }
    public class MonthlyViewModel : BaseViewModel
    {

        public MonthlyViewModel()
        { }
    }
   
}
