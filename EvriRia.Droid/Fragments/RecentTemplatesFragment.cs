/*
 * Shows recent templates by inflating the recentTemplates layout bound to a
 * RecentTemplatesViewModel. The cache tag is unique per instance.
 */
using System;using Android.Runtime;using Android.Views;using EvriRia.Core.ViewModels;using MvvmCross.Droid.Shared.Attributes;
namespace EvriRia.Droid.Fragments
{
    [Register("evriria.droid.fragments.RecentTemplatesFragment")]
    public class RecentTemplatesFragment : BaseFragment<RecentTemplatesViewModel>
    {
        protected override int FragmentId => Resource.Layout.recentTemplates;

        public override string UniqueImmutableCacheTag => GetHashCode().ToString();
    }
}
