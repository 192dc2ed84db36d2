/*
 * Customer lookup screen that inflates its layout and binds to a CustomerLookupViewModel through
 * the generic base fragment.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using EvriRia.Core.ViewModels;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Shared.Attributes;
using Ralvavex.RenroZo.Audit.Model;
using MvvmCross.Binding.Droid.BindingContext;

namespace EvriRia.Droid.Fragments
{
    /// <summary>
    /// Hosts the fragment in content_frame of the activity for MainViewModel; true asks for it to
    /// be added to the back stack.
    /// </summary>
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("evriria.droid.fragments.CustomerLookupFragment")]
    public class CustomerLookupFragment : BaseFragment<CustomerLookupViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.CustomerLookupFragment;
            }
        }

        public override string UniqueImmutableCacheTag
        {
            get
            {
                // Derived from this instance's hash code, so each instance gets its own cache tag.
                return GetHashCode().ToString();
            }
        }
    }
}
