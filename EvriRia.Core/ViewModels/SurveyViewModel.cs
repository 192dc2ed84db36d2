/*
 * Declares a view model with only an empty constructor, adding nothing to its base class.
 */
using EvriRia.Core.Services;
using Ralvavex.RenroZo.Audit.Model;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Messenger;

namespace EvriRia.Core.ViewModels
{
	public class SurveyViewModel : BaseViewModel
	{
		public SurveyViewModel()
		{
		}
	}
}
