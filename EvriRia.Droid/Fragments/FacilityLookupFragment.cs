/*
 * Binds the facility lookup view model to its layout inside the main view model's content frame.
 * Besides its layout id and a cache tag taken from the instance hash code, the fragment overrides
 * nothing.
 */
using Android.OS;
using Android.Runtime;
using EvriRia.Core.ViewModels;
using EvriRia.Droid.Fragments;
using MvvmCross.Droid.Shared.Attributes;
using Android.Views;

namespace EvriRia.Droid.Fragments
{
    [MvxFragment(typeof(EvriRia.Core.ViewModels.MainViewModel), Resource.Id.content_frame, true)]
    [Register("evriria.droid.fragments.FacilityLookupFragment")]
    public class FacilityLookupFragment : BaseFragment<FacilityLookupViewModel>
    {
        protected override int FragmentId
        {
            get { return Resource.Layout.FacilityLookupFragment; }
        }

        public override string UniqueImmutableCacheTag
        {
            get
            {
                return this.GetHashCode().ToString();
            }
        }
    }
}
