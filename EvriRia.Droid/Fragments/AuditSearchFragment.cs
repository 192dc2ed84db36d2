/*
 * Shows the audit search screen with a progress dialog bound to the view model's busy flag and a
 * date field that opens a spinner date picker when tapped. OnCreateView sets the field to today
 * and wires the touch handler. The picker reports back through OnDateSet, which writes the chosen
 * date and closes the dialog. The builder and IsShowing fields track the open picker, so a second
 * tap dismisses the old dialog before a new one is shown.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using EvriRia.Core.ViewModels;
using EvriRia.Droid.Fragments;
using System;
using MvvmCross.Droid.Shared.Attributes;
using Android.Widget;
using Tsongkha.SpinnerDatePicker;
using MvvmCross.Binding.BindingContext;
using Android.Views.InputMethods;

namespace EvriRia.Droid.Fragments
{
    [MvxFragment(typeof(EvriRia.Core.ViewModels.MainViewModel), Resource.Id.content_frame, true)]
    [Register("evriria.droid.fragments.AuditSearchFragment")]
    public class AuditSearchFragment : BaseFragment<AuditSearchViewModel>, DatePickerDialog.IOnDateSetListener
    {
        EditText dt;
        private DatePickerDialog builder;
        bool IsShowing;

        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.AuditSearchFragment;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);           
        }

        /// <summary>
        /// The tag comes from this instance's hash code, so different instances usually get
        /// different tags.
        /// </summary>
        public override string UniqueImmutableCacheTag
        {
            get
            {
                return this.GetHashCode().ToString();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var progressBar = new BindableProgress(Context, "Loading...");

            var set = this.CreateBindingSet<AuditSearchFragment, AuditSearchViewModel>();
            set.Bind(progressBar).For(p => p.Visible).To(vm => vm.IsBusy).Apply();

            dt = view.FindViewById<EditText>(Resource.Id.txtAuditDate);

            InputMethodManager inputMethodManager = (InputMethodManager)Context.GetSystemService(Context.InputMethodService);

            view.FindViewById<EditText>(Resource.Id.txtAuditDate).Touch += (object sender, View.TouchEventArgs args) =>
            {                
                // Only the finger-up event opens the picker; otherwise the down and move events of
                // a single tap would each build a dialog.
                if (args.Event.Action != MotionEventActions.Up) return;
                inputMethodManager.HideSoftInputFromWindow(view.WindowToken, 0);
                if (IsShowing)
                {
                    builder.Dismiss();
                }
                // The picker takes zero-based months, so March (3) is passed as 2.
                builder = new SpinnerDatePickerDialogBuilder().Context(Context).Callback(this).SpinnerTheme(Resource.Style.DatePickerTheme)
                    .Year(DateTime.Now.Date.Year).MonthOfYear(DateTime.Now.Date.Month - 1).DayOfMonth(DateTime.Now.Date.Day).Build();
                builder.Show();
                if (!IsShowing) IsShowing = true;
            };
            // The initial text uses the fixed MM-dd-yyyy pattern, while OnDateSet uses the current
            // culture's short date pattern.
            dt.Text = DateTime.Now.Date.ToString("MM-dd-yyyy");
            return view;
        }

        public void OnDateSet(Tsongkha.SpinnerDatePicker.DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {

            // monthOfYear is zero-based; adding one maps 11 to December.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            dt.Text = selectedDate.ToShortDateString();
            builder.Dismiss();
            IsShowing = false;
        }
    }
}
