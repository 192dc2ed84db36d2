/*
 * Runs an audit event screen as a tabbed pager that shares one AuditEventViewModel. OnCreateView
 * inflates the layout, binds a progress indicator and four visibility flags to the view model,
 * builds the pager adapter and connects the tab strip to it. The bound setters show or hide
 * toolbar icons and tab titles. Two of them copy their values onto BaseFragment, where child pages
 * such as AuditHeaderFragment read them. A two-second timer keeps checking the view model until a
 * survey rule appears, then hides the save, delete and gallery icons; the scanner icon runs a
 * camera barcode scan and sends the text to OnScan.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using EvriRia.Core.Helpers;
using EvriRia.Core.Messages;
using EvriRia.Core.ViewModels;
using EvriRia.Droid.Adapters;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using static EvriRia.Droid.Adapters.MvxFragmentStatePagerAdapter;
using String = System.String;
using System.Timers;
using ZXing.Mobile;

namespace EvriRia.Droid.Fragments
{
    /// <summary>
    /// MvxFragment shows this fragment in the content_frame container of the activity hosting
    /// MainViewModel, and true adds it to the back stack.
    /// </summary>
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("evriria.droid.fragments.AuditEventFragment")]
    public class AuditEventFragment : BaseFragment<AuditEventViewModel>
    {
        protected override int FragmentId => Resource.Layout.event_view;

        private BindableProgress _bindableProgress;
        TabLayout tabLayout;
        protected EditText Scanserach;
        protected ImageView camerabutton, GaleryButton;
        private MvxSubscriptionToken Token { get; set; }
        private bool _canreview;
        /// <summary>
        /// Enabled at the end of OnCreateView; Elapsed fires on a thread-pool thread, so its
        /// handler must hop to the UI thread before touching views.
        /// </summary>
        protected Timer timer = new Timer();

        /// <summary>
        /// Bound to the view model's HideReview, so the getter returns the inverse of the stored
        /// value and reads as whether the review page may show. Setting true removes the fifth tab
        /// (index 4) only when at least five tabs exist; setting false adds no tab back.
        /// </summary>
        public bool CanReview
        {
            get
            {
                return !_canreview;
            }
            set
            {
                _canreview = value;
                if (value)
                {
                    if (tabLayout != null && tabLayout.TabCount >= 5)
                    {
                        tabLayout.RemoveTabAt(4);
                    }
                }
            }
        }


        private bool _hidesubmit,_hidecomplete,_shouldHideBarCode;
        View view;
        private ImageView savebutton, delbutton, auditSubmitButton;
        private RelativeLayout relativelayoutAudit;
        private IMvxMessenger messenger;

        /// <summary>
        /// Until OnCreateView has stored the root view, the value is only recorded and
        /// BaseFragment.HideSubmit is left unchanged. Invisible keeps the icon's layout space,
        /// unlike Gone.
        /// </summary>
        public bool HideSubmit
        {
            get
            {
                return _hidesubmit;
            }
            set
            {
                _hidesubmit = value;
                if (view==null)
                {
                    return;
                }
                var submit = view.FindViewById<ImageView>(Resource.Id.imageSubmit);
                if (_hidesubmit)
                {
                    submit.Visibility = ViewStates.Invisible;

                }
                else
                {
                    submit.Visibility = ViewStates.Visible;
                }
                BaseFragment.HideSubmit = _hidesubmit;
            }
        }


        /// <summary>
        /// Same pattern as HideSubmit for the complete icon, but nothing is mirrored onto
        /// BaseFragment.
        /// </summary>
        public bool HideComplete
        {
            get
            {
                return _hidecomplete;
            }
            set
            {
                _hidecomplete = value;
                if (view == null)
                {
                    return;
                }
                var complete = view.FindViewById<ImageView>(Resource.Id.imageComplete);
                if (_hidecomplete)
                {
                    complete.Visibility = ViewStates.Invisible;

                }
                else
                {
                    complete.Visibility = ViewStates.Visible;
                }
            }
        }

       
        /// <summary>
        /// Besides toggling the scanner icon and barcode text box, blanks tab titles for pages the
        /// user should not reach by scanning. Example: in survey-only mode (IsSurvey true, IsAudit
        /// false), the titles of tabs 1, 3 and 4 are cleared and both gallery icons are hidden.
        /// </summary>
        public bool ShouldHideBarCode
        {
            get
            {
                return _shouldHideBarCode;
            }
            set
            {
                _shouldHideBarCode = value;
                if (view == null)
                {
                    return;
                }
                var barcode = view.FindViewById<ImageView>(Resource.Id.imageScanner);
                var gallery = view.FindViewById<ImageView>(Resource.Id.imageGallery);
                var galleryBarCode = view.FindViewById<ImageView>(Resource.Id.imageGalleryBarCode);
                var barcodeEditText = view.FindViewById<EditText>(Resource.Id.editTextBarCodeBox1);
                
                if (_shouldHideBarCode)
                {
                    barcode.Visibility = ViewStates.Invisible;               
                    barcodeEditText.Visibility = ViewStates.Invisible;

                }
                else
                {
                    barcode.Visibility = ViewStates.Visible;
                    barcodeEditText.Visibility = ViewStates.Visible;
                }

                // Tab 1 is the SCAN page added second in AddAdapter; only its title text is
                // cleared, the page itself stays in the pager.
                if (_shouldHideBarCode && tabLayout != null && tabLayout.TabCount >= 1)
                {                    
                    tabLayout.GetTabAt(1).SetText("");
                    barcodeEditText.Visibility = ViewStates.Invisible;
                    if (Settings.IsSurvey && !Settings.IsAudit)
                    {
                        tabLayout.GetTabAt(3).SetText("");
                        galleryBarCode.Visibility = ViewStates.Invisible;
                        gallery.Visibility = ViewStates.Invisible;
                        barcodeEditText.Visibility = ViewStates.Invisible;
                        tabLayout.GetTabAt(4).SetText("");
                        barcodeEditText.Visibility = ViewStates.Invisible;
                    }
                }

                  // Reached only once the view exists; AuditHeaderFragment reads this flag to skip
                  // past the scan page.
                  BaseFragment.HideScan = _shouldHideBarCode;
            }
        }

        /// <summary>
        /// Builds the page list in fixed order: AUDIT 0, SCAN 1, QUESTIONNAIRE 2, IMAGES 3, and
        /// REVIEW 4 when CanReview holds and fewer than five tabs exist. Every page gets this
        /// fragment's ViewModel. Does nothing when ViewPager is still null.
        /// </summary>
        private void AddAdapter()
        {
            if (ViewPager != null)
            {
                var fragmentlist = new List<FragmentInfo>();
                fragmentlist.Add(new FragmentInfo { FragmentType = typeof(AuditHeaderFragment), Title = "AUDIT", ViewModel = ViewModel });
                fragmentlist.Add(new FragmentInfo { FragmentType = typeof(ScanDataFragment), Title = "SCAN", ViewModel = ViewModel });
                fragmentlist.Add(new FragmentInfo { FragmentType = typeof(QuestionnaireFragment), Title = "QUESTIONNAIRE", ViewModel = ViewModel });
                fragmentlist.Add(new FragmentInfo { FragmentType = typeof(AuditImageFragment), Title = "IMAGES", ViewModel = ViewModel });
                if (CanReview && tabLayout != null && tabLayout.TabCount<5)
                {
                    fragmentlist.Add(new FragmentInfo { FragmentType = typeof(ReviewFragment), Title = "REVIEW", ViewModel = ViewModel });
                }

                // Activity is cast to Context to match the adapter's constructor; the activity's
                // support fragment manager owns the page fragments.
                ViewPager.Adapter = new MvxFragmentStatePagerAdapter((global::Android.Content.Context)Activity, Activity.SupportFragmentManager, fragmentlist);
            }
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            view = base.OnCreateView(inflater, container, savedInstanceState);
            var galleryButton = view.FindViewById<ImageView>(Resource.Id.imageGallery);
            GaleryButton = view.FindViewById<ImageView>(Resource.Id.imageGalleryBarCode);
            var scannerbutton = view.FindViewById<ImageView>(Resource.Id.imageScanner);
            savebutton = view.FindViewById<ImageView>(Resource.Id.imageSave);
            delbutton = view.FindViewById<ImageView>(Resource.Id.imageDelete);
            auditSubmitButton = view.FindViewById<ImageView>(Resource.Id.imageSubmit);
            relativelayoutAudit = view.FindViewById<RelativeLayout>(Resource.Id.relativeLayoutTitle);
            tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabs);
            scannerbutton.Click += ClickScan;
            galleryButton.Visibility = ViewStates.Invisible;
            scannerbutton.Visibility = ViewStates.Invisible;
            _bindableProgress = new BindableProgress(Context, "Please wait...");

            // Bindings are applied before AddAdapter runs, so CanReview already carries the bound
            // value when the adapter decides whether to add REVIEW.
            var set = this.CreateBindingSet<AuditEventFragment, AuditEventViewModel>();
            set.Bind(_bindableProgress).For(p => p.Visible).To(vm => vm.IsBusy);
            set.Bind(this).For(p => p.CanReview).To(vm => vm.HideReview);
            set.Bind(this).For(p => p.HideSubmit).To(vm => vm.HideSubmit);
            set.Bind(this).For(p => p.HideComplete).To(vm => vm.HideComplete);
            set.Bind(this).For(p => p.ShouldHideBarCode).To(vm => vm.ShouldHideBarCode);
            set.Apply();
           
            ViewPager = view.FindViewById<ViewPager>(Resource.Id.viewpager);

            AddAdapter();

            // Creates one tab per adapter page, using the titles from the list built in
            // AddAdapter; the custom TabListener then handles tab selection with the pager, view,
            // tab strip and view model.
            tabLayout.SetupWithViewPager(ViewPager);
            var vm = ViewModel;
            tabLayout.SetOnTabSelectedListener(new TabListener(ViewPager, this.view, tabLayout,vm));

            messenger = Mvx.Resolve<IMvxMessenger>();
            // SubscribeOnMainThread delivers AuditEventMessage on the UI thread; holding the token
            // in Token keeps the subscription alive, since MvvmCross messenger subscriptions are
            // weak by default.
            Token = messenger.SubscribeOnMainThread<AuditEventMessage>(HandleMessage);

            // Immediate check for a survey rule; the timer below repeats it every two seconds, so
            // the icons are hidden even when _audittemp gets its rule after the view is built.
            var vm1 = ViewModel;
            if (vm1 != null)
            {
                if (vm1._audittemp != null)
                {
                    if (vm1._audittemp.SurveyRuleId > 0)
                    {
                        savebutton.Visibility = ViewStates.Gone;
                        delbutton.Visibility = ViewStates.Gone;
                        galleryButton.Visibility = ViewStates.Gone;
                        auditSubmitButton.Visibility = ViewStates.Visible;
                    }
                }
            }

            timer.Interval = 2000;
            // Removing the handler before adding it leaves exactly one Elapsed subscription if
            // OnCreateView runs again on the same instance.
            timer.Elapsed -= Timer_Elapsed;
            timer.Elapsed += Timer_Elapsed;
            timer.Enabled = true;
            return view;
        }

        /// <summary>
        /// Marshals to the UI thread and stops the timer once SurveyRuleId is positive; while no
        /// rule is present it keeps firing. Activity being null, for example when detached, skips
        /// the tick.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Activity?.RunOnUiThread(() => 
            {
                var vm1 = ViewModel;
                if (vm1 != null)
                {
                    if (vm1._audittemp != null)
                    {
                        if (vm1._audittemp.SurveyRuleId > 0)
                        {
                            savebutton.Visibility = ViewStates.Gone;
                            delbutton.Visibility = ViewStates.Gone;
                            GaleryButton.Visibility = ViewStates.Gone;

                            timer.Stop();
                        }
                    }
                }
            });

        }

        private void HandleMessage(AuditEventMessage obj)
        {
            var message = obj.MessageType;
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        public override void OnDestroyView()
        {
            // Stops polling so no tick touches views after they are torn down.
            timer.Stop();
            base.OnDestroyView();
        }
        /// <summary>
        /// A fixed tag, so every instance reports the same value, unlike the hash-code tags of the
        /// sibling fragments.
        /// </summary>
        public override string UniqueImmutableCacheTag => "AuditEvent";

        /// <summary>
        /// Async void event handler: Initialize must receive the application before a scanner is
        /// created, and a null result from Scan leaves the view model untouched.
        /// </summary>
        private async void ClickScan(object sender, EventArgs e)
        {
            MobileBarcodeScanner.Initialize(Activity.Application);

            var scanner = new MobileBarcodeScanner();

            scanner.TopText = "Hold the camera up to the barcode\nAbout 6 inches away";
            scanner.BottomText = "Wait for the barcode to automatically scan!";
            var result = await scanner.Scan();
            
            if (result != null)
            {
                HandleScanResult(result);
            }
        }

        /// <summary>
        /// Builds a toast-style message from the result and, on the UI thread, forwards the scanned
        /// text to the view model's OnScan command only when CanExecute accepts it.
        /// </summary>
        void HandleScanResult(ZXing.Result result)
        {

            string msg = "";

            if (!string.IsNullOrEmpty(result?.Text))
            {
                msg = "Found Barcode: " + result.Text;
            }
            else
                msg = "Scanning Canceled!";

            Activity.RunOnUiThread(() => {
                ShowMessage(msg);
                var current = (AuditEventViewModel)DataContext;
                if (result != null && current.OnScan.CanExecute(result.Text))
                {
                    current.OnScan.Execute(result.Text);
                }
            });
        }
    }
}
