/*
 * Holds the shared base classes for the app's MvvmCross fragments. BaseFragment inflates and binds
 * the layout named by a subclass's FragmentId, hides the soft keyboard on pause, and keeps static
 * flags that other classes such as TabListener read. BaseFragment<TViewModel> adds a typed
 * ViewModel. DashBoardBaseFragment instead subscribes to AuditEventMessage between OnResume and
 * OnPause, filtering for audit-list updates.
 */
using Android.Content;
using EvriRia.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using EvriRia.Core.Messages;


namespace EvriRia.Droid.Fragments
{
    public abstract class BaseFragment : MvxFragment
    {
        /// <summary>
        /// Each subclass supplies the layout resource that OnCreateView inflates.
        /// </summary>
        protected abstract int FragmentId { get; }
        /// <summary>
        /// Static, so one pager reference is shared by every fragment instance.
        /// </summary>
        protected static ViewPager ViewPager { get; set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override string UniqueImmutableCacheTag => GetHashCode().ToString();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // BindingInflate inflates the layout and binds its declared bindings to this
            // fragment's ViewModel, so FragmentId must name a valid layout.
            return this.BindingInflate(FragmentId, null);
        }

        protected void ShowMessage(string message)
        {
            Toast.MakeText(Activity.BaseContext, message, ToastLength.Short).Show();
        }

        /// <summary>
        /// Static flags shared across all fragments and the whole process; TabListener reads
        /// HideSubmit to decide whether the submit button shows.
        /// </summary>
        public static bool HideScan = false;

        public static bool HideSubmit = false;

        public override void OnPause()
        {
            // The keyboard is hidden before the base pause so it does not stay open over the next
            // screen.
            HideKeyBoard();
            base.OnPause();
        }

        private void HideKeyBoard()
        {
            var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)Activity.GetSystemService(Android.Content.Context.InputMethodService);
            View view = Activity.CurrentFocus;
            // With nothing focused there is no window token to hide from, so the call is skipped.
            if (view != null)
            {
                inputMethodManager.HideSoftInputFromWindow(view.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
            }
        }

        public override void OnResume()
        {
            base.OnResume();
        }

    }

    public abstract class BaseFragment<TViewModel> : BaseFragment where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get
            {
                // An explicit cast, so a bound view model of another type throws
                // InvalidCastException instead of yielding null.
                return (TViewModel)base.ViewModel;
            }
            set
            {
                base.ViewModel = value;
            }
        }
    }

    public class DashBoardBaseFragment<TViewModel> : BaseFragment
        where TViewModel : class, IMvxViewModel
    {
        /// <summary>
        /// Reading this throws, so a subclass must override FragmentId or OnCreateView, since the
        /// base OnCreateView reads it.
        /// </summary>
        protected override int FragmentId => throw new System.NotSupportedException();

        public new TViewModel ViewModel
        {
            get
            {
                return (TViewModel)base.ViewModel;
            }
            set
            {
                base.ViewModel = value;
            }
        }

        private MvvmCross.Plugins.Messenger.IMvxMessenger _messenger;

        protected MvvmCross.Plugins.Messenger.IMvxMessenger Messenger
        {
            get
            {
                // The messenger is resolved from the Mvx IoC container on first use and then
                // cached.
                _messenger = _messenger ?? MvvmCross.Platform.Mvx.Resolve<MvvmCross.Plugins.Messenger.IMvxMessenger>();
                return _messenger;
            }
        }

        /// <summary>
        /// MvvmCross messenger subscriptions are held weakly, so this token keeps the subscription
        /// alive until OnPause releases it.
        /// </summary>
        MvvmCross.Plugins.Messenger.MvxSubscriptionToken _token;
        public override void OnResume()
        {
            base.OnResume();
            // Subscribing on resume and unsubscribing on pause means messages arrive on the UI
            // thread only while the fragment is visible.
            _token = Messenger.SubscribeOnMainThread<AuditEventMessage>(OnMessage);
        }

        public override void OnPause()
        {
            Messenger.Unsubscribe<AuditEventMessage>(_token);
            _token = null;
            base.OnPause();
        }

        public virtual void OnMessage(AuditEventMessage obj)
        {
            // Only audit-list update messages continue past this check.
            if (obj.MessageType != MessageType.AUDITLISTUPDATED) return;

            var type = this.ViewModel.GetType();
            // These are exact type comparisons, so subclasses of these view models do not match;
            // overrides build on this filter.
            if (type != typeof(WeeklyViewModel) && type != typeof(DailyViewModel) && type != typeof(MonthlyViewModel))
                return;
        }
    }
}
