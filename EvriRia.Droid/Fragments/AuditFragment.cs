/*
 * Shows the audit screen by inflating the audit layout and binding it to an AuditViewModel. Its
 * MvxFragment attribute places it in the main content frame under MainViewModel. All inflation and
 * binding comes from BaseFragment.
 */
using System;using System.Collections.Generic;using System.Collections.ObjectModel;using System.Linq;using System.Threading.Tasks;using Android.Runtime;using Android.Views;using EvriRia.Core.ViewModels;using MvvmCross.Binding.BindingContext;using MvvmCross.Droid.Shared.Attributes;using Android.Support.V7.App;using Android.Widget;using Android.Support.V4.View;using Android.Graphics;using Android.Views.InputMethods;using EvriRia.Core.Utility;using System.Collections.Specialized;
namespace EvriRia.Droid.Fragments
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("evriria.droid.fragments.AuditFragment")]
    public class AuditFragment : BaseFragment<AuditViewModel>
    {
        private BindableProgress _bindableProgress;

        protected override int FragmentId => Resource.Layout.audit;
        /// <summary>
        /// The tag comes from this instance's hash code, so separate instances of this fragment get
        /// different tags rather than one per type.
        /// </summary>
        public override string UniqueImmutableCacheTag => GetHashCode().ToString();

        public override void OnSaveInstanceState(Android.OS.Bundle outState)
        {
            base.OnSaveInstanceState(outState);
        }

    }
}
