/*
 * Shows the target lookup screen for TargetLookupViewModel in MainViewModel's content_frame; all
 * layout and binding behaviour comes from the base fragment.
 */
using Android.OS;
using Android.Views;
using EvriRia.Core.ViewModels;
using Java.Lang;
using MvvmCross.Droid.Shared.Attributes;

namespace EvriRia.Droid.Fragments
{
	[MvxFragment(typeof(MainViewModel), Resource.Id.content_frame, true)]
	[global::Android.Runtime.Register("evriria.droid.fragments.TargetLookupFragment")]
	public class TargetLookupFragment : BaseFragment<TargetLookupViewModel>
	{
		protected override int FragmentId => Resource.Layout.targetlookup_view;


		/// <summary>
		/// A hash-code tag, so each instance gets its own value.
		/// </summary>
		public override string UniqueImmutableCacheTag => this.GetHashCode().ToString();

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);

			return view;
		}
	}
}
