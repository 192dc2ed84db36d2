/*
 * Shows the settings screen for SettingsViewModel, with a "Loading..." progress indicator bound to
 * the view model's IsBusy.
 */
using Android.OS;
using Android.Views;
using EvriRia.Core.ViewModels;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V4;

namespace EvriRia.Droid.Fragments
{
	/// <summary>
	/// Hosted in MainViewModel's content_frame and added to the back stack, like the other
	/// top-level fragments.
	/// </summary>
	[MvxFragment(typeof(MainViewModel), Resource.Id.content_frame, true)]
	[global::Android.Runtime.Register("evriria.droid.fragments.SettingsFragment")]
	public class SettingsFragment : BaseFragment<SettingsViewModel>
	{
		protected override int FragmentId => Resource.Layout.settings_view;

		public override string UniqueImmutableCacheTag => this.GetHashCode().ToString();

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = base.OnCreateView(inflater, container, savedInstanceState);

			// The progress indicator is a local variable; the binding set applied below connects
			// it to IsBusy.
			var _bindableProgress = new BindableProgress(Context, "Loading...");

			var set = this.CreateBindingSet<SettingsFragment, SettingsViewModel>();
			set.Bind(_bindableProgress).For(p => p.Visible).To(vm => vm.IsBusy);
			set.Apply();

			return view;
		}
	}
}
