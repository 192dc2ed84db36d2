/*
 * Shows the audit's images in a ViewPager and keeps that pager in step with the view model.
 * OnCreateView stores the root view, attaches a page listener over the view model's TheImages and
 * subscribes to AuditEventMessage on the main thread. An ImageChanged message, OnStart and
 * OnResume each rebuild the pager adapter from TheRawImageBytes and TheImages. The subscription
 * token is held until OnDestroyView disposes it.
 */
using System;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using EvriRia.Core.Messages;
using EvriRia.Core.ViewModels;
using EvriRia.Core.Extensions;
using EvriRia.Core.Helpers;
using EvriRia.Droid.Adapters;
using Java.Lang;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using Environment = Android.OS.Environment;

namespace EvriRia.Droid.Fragments
{
    [Android.Runtime.Register("evriria.droid.fragments.AuditImageFragment")]
    public class AuditImageFragment : BaseFragment
    {
        private FragStateSupport _adapter;
        private ViewPager _pager;
        /// <summary>
        /// Kept so RefreshImageViewwer can look the pager up again; a refresh before OnCreateView
        /// sets it fails inside the try and changes nothing.
        /// </summary>
        private View _thisview;
        private ImageView camerabutton;
        /// <summary>
        /// The messenger keeps its subscriptions only while this token is referenced, so it is held
        /// here until OnDestroyView.
        /// </summary>
        private MvxSubscriptionToken Token { get; set; }
        private IMvxMessenger messenger;
        private ImageView GaleryButton;

        protected override int FragmentId
        {
            get { return Resource.Layout.fragmentauditimages; }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _thisview = view;
            var vm = (AuditEventViewModel) ViewModel;

            _pager = _thisview.FindViewById<ViewPager>(Resource.Id.auditimagepager);

            // The listener is given the view model's image list itself, not the adapter that
            // RefreshImageViewwer replaces.
            _pager.AddOnPageChangeListener(new ImagePagerListner(vm.TheImages));
            camerabutton = view.FindViewById<ImageView>(Resource.Id.CameraButton);
            var NextButton = view.FindViewById<AppCompatButton>(Resource.Id.nextbutton);
            NextButton.Click += Buttonnext_Click;
            
            messenger = Mvx.Resolve<IMvxMessenger>();
            Token =
                messenger.SubscribeOnMainThread<AuditEventMessage>(x => HandleMessage(x));

            RefreshImageViewwer();
            return view;
        }

        private void Buttonnext_Click(object sender, EventArgs e)
        {
            // The ViewPager member moved here is not the _pager field that shows the images.
            ViewPager.CurrentItem = ViewPager.CurrentItem + 1;
        }


        public override string UniqueImmutableCacheTag => GetHashCode().ToString();

        private void HandleMessage(AuditEventMessage obj)
        {
            // Detail and NewDetail both show the message text; ImageChanged rebuilds the pager;
            // any other type is ignored.
            switch (obj.MessageType)
            {
                case MessageType.Detail:
                case MessageType.NewDetail:
                    ShowMessage(obj.Message);
                    break;
                case MessageType.ImageChanged:
                    RefreshImageViewwer();
                    break;
            }
        }

        private void RefreshImageViewwer()
        {
            // Every exception is caught and dropped, so a refresh that fails, for example with no
            // view yet, leaves the pager with its current adapter.
            try
            {
                if (ViewModel == null)
                    return;

                var vm = (AuditEventViewModel) ViewModel;
                var imagebytes = vm.TheRawImageBytes;
                // A fresh adapter is built on each call from the current bytes and image list, so
                // the pages reflect the view model at the time of the call; it is given this
                // fragment's child fragment manager.
                _adapter = new FragStateSupport(ChildFragmentManager, imagebytes, vm.TheImages);
                _pager = _thisview.FindViewById<ViewPager>(Resource.Id.auditimagepager);
                _pager.Adapter = _adapter;
            }
            catch (Java.Lang.IllegalAccessException)
            {
            }
            catch (System.Exception)
            {
            }
        }

        private void RefreshImage(object sender, EventArgs e)
        {
            RefreshImageViewwer();
        }

        private void clickPrev(object sender, EventArgs e)
        {
            ViewPager.CurrentItem = ViewPager.CurrentItem - 1;
        }


        public override void OnResume()
        {
            base.OnResume();
            // The camera button is only looked up in OnCreateView; if the layout lacks it the
            // field is null and this step is skipped.
            if (camerabutton != null)
                camerabutton.Visibility = ViewStates.Visible;
            RefreshImageViewwer();
        }

        public override void OnStart()
        {
            base.OnStart();
            // Together with OnCreateView and OnResume, the adapter is rebuilt several times when
            // the fragment first appears.
            RefreshImageViewwer();
        }

        public override void OnDestroyView()
        {
            // Disposing the token ends the AuditEventMessage subscription, so no message reaches
            // this view after it is gone.
            Token?.Dispose();
            base.OnDestroyView();
        }
    }
}
