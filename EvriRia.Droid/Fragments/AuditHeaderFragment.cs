/*
 * Shows the first audit page, hiding the location, question-mark and barcode-attach rows when
 * Settings.IsSurvey is set and showing them otherwise. Its scan button moves the shared pager
 * forward, skipping the scan page when the parent flagged it hidden.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvriRia.Core.Helpers;
using EvriRia.Core.ViewModels;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Plugins.Messenger;
using System;
using static Android.Widget.AdapterView;
using Android.Support.V7.Widget;

namespace EvriRia.Droid.Fragments
{
    [Register("evriria.droid.fragments.AuditHeaderFragment")]
    public class AuditHeaderFragment : BaseFragment
    {
        protected override int FragmentId => Resource.Layout.auditheader_view;

        private ImageView camerabutton;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var scan = view.FindViewById<AppCompatButton>(Resource.Id.buttonScan);
            if (Settings.IsSurvey)
            {
                var location = view.FindViewById<TextView>(Resource.Id.textViewAuditLocation);
                var questionmark = view.FindViewById<TextView>(Resource.Id.textViewIsquestionmark);
                location.Visibility = ViewStates.Gone;
                questionmark.Visibility = ViewStates.Gone;

                var barcodes = view.FindViewById<TextView>(Resource.Id.textViewBarcodeAttach);
                var switchState = view.FindViewById<Switch>(Resource.Id.switchAttachedToAudit);
                barcodes.Visibility = ViewStates.Gone;
                switchState.Visibility = ViewStates.Gone;

            }
            else
            {
                var location = view.FindViewById<TextView>(Resource.Id.textViewAuditLocation);
                var questionmark = view.FindViewById<TextView>(Resource.Id.textViewIsquestionmark);
                location.Visibility = ViewStates.Visible;
                questionmark.Visibility = ViewStates.Visible;

                var barcodes = view.FindViewById<TextView>(Resource.Id.textViewBarcodeAttach);
                var switchState = view.FindViewById<Switch>(Resource.Id.switchAttachedToAudit);
                barcodes.Visibility = ViewStates.Visible;
                switchState.Visibility = ViewStates.Visible;
            }
            scan.Click += clickNext;
            camerabutton = view.FindViewById<ImageView>(Resource.Id.imageGallery);

            return view;
        }
        public override void OnResume()
        {
            // The gallery icon is hidden on every resume, not just at creation.
            if (camerabutton != null)
            {
                camerabutton.Visibility = ViewStates.Invisible;

            }
            base.OnResume();
        }

        /// <summary>
        /// The hash code makes the tag differ per instance.
        /// </summary>
        public override string UniqueImmutableCacheTag => this.GetHashCode().ToString();

        /// <summary>
        /// Advances the pager one page, or two when HideScan is set. Example: from AUDIT at index
        /// 0, one step reaches SCAN at 1; with HideScan it continues to QUESTIONNAIRE at 2.
        /// </summary>
        void clickNext(object sender, EventArgs e)
        {
            ViewPager.CurrentItem += 1;
            if (HideScan)
            {
                ViewPager.CurrentItem += 1;
            }
        }
    }
}
