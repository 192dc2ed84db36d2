/*
 * Declares the audit search result fragment, hosted in the main view model's content frame, and
 * BindableProgress, a bindable wrapper that shows or hides a titled progress dialog. Setting
 * Visible to true creates and shows a dialog. Setting it to false dismisses the dialog and drops
 * it, and setting the current value again does nothing.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using EvriRia.Core.ViewModels;
using EvriRia.Droid.Fragments;
using MvvmCross.Droid.Shared.Attributes;

namespace EvriRia.Droid.Fragments
{
    [MvxFragment(typeof(EvriRia.Core.ViewModels.MainViewModel), Resource.Id.content_frame, true)]
    [Register("evriria.droid.fragments.AuditSearchResultFragment")]
    public class AuditSearchResultFragment : BaseFragment<AuditSearchResultViewModel>
    {
        BindableProgress bindableProgress;

        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.AuditSearchResultFragment;
            }
        }
        public override string UniqueImmutableCacheTag
        {
            get
            {
                return this.GetHashCode().ToString();
            }
        }
    }

    public class BindableProgress
    {
        private readonly Android.Content.Context _context;
        private readonly string _title;

        private Android.App.ProgressDialog _dialog;

        public BindableProgress(Android.Content.Context context, string title)
        {
            _context = context;
            _title = title;
        }

        public bool Visible
        {
            // A dialog exists exactly while Visible is true, so the dialog reference serves as the
            // state.
            get { return _dialog != null; }
            set
            {
                // This guard keeps a repeated true from stacking a second dialog and a repeated
                // false from dismissing a null dialog.
                if (value == Visible) return;
                if (value)
                {
                    _dialog = new Android.App.ProgressDialog(_context);
                    _dialog.SetTitle(_title);
                    _dialog.Show();
                }
                else
                {
                    _dialog.Dismiss();
                    _dialog = null;
                }
            }
        }
    }
}
