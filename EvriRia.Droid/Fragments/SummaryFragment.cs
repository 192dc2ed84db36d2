/*
 * Shows the audit summary screen: a busy indicator, a tabbed pager of daily, weekly and monthly
 * views, a template button and a refresh button. On creation it binds the progress indicator to
 * IsBusy and builds five pager tabs, each pairing a fragment type with a view model taken from
 * SummaryViewModel. It then links the tab strip to the pager, wires the buttons and runs
 * RefreshCommand once for the first load.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using EvriRia.Core.ViewModels;
using EvriRia.Droid.Adapters;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using Android.Support.V7.App;

namespace EvriRia.Droid.Fragments
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("evriria.droid.fragments.SummaryFragment")]
    public class SummaryFragment : BaseFragment<SummaryViewModel>
    {
        private BindableProgress bindableProgress;

        protected override int FragmentId => Resource.Layout.summary;

        public override string UniqueImmutableCacheTag => GetHashCode().ToString();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // The progress indicator is created in code and driven only by the IsBusy binding
            // below.
            bindableProgress = new BindableProgress(Context, "Please wait...");

            var set = this.CreateBindingSet<SummaryFragment, SummaryViewModel>();

            set.Bind(bindableProgress).For(p => p.Visible).To(vm => vm.IsBusy);

            set.Apply();
            var t = view.FindViewById<ViewPager>(Resource.Id.tabsviewpager);
            var t1 = view.FindViewById<TabLayout>(Resource.Id.tabsSummary);

            if (t != null)
            {
                // Five tabs reuse three fragment types; the weekly and monthly fragments each
                // appear twice with different view models, such as Weekly for this week and
                // LastWeekly for last week.
                var _tabseOption = new List<MvxFragmentStatePagerAdapter.FragmentInfo>
			    {
				     new MvxFragmentStatePagerAdapter.FragmentInfo
				    {
					    FragmentType = typeof (DailyViewFragment),
					    Title = "Today",
					    Icon =  "\uF274",
					    ViewModel = ViewModel.Daily
				    },
                     new MvxFragmentStatePagerAdapter.FragmentInfo
				     {
					    FragmentType = typeof (WeeklyViewFragment),
					    Icon =  "\uF272",
					    Title = "This week",
                        ViewModel = ViewModel.Weekly    
				     },
				     new MvxFragmentStatePagerAdapter.FragmentInfo
				     {
					    FragmentType = typeof (WeeklyViewFragment),
					    Icon =  "\uF272",
					    Title = "Last week",
                        ViewModel = ViewModel.LastWeekly
				     },
				     new MvxFragmentStatePagerAdapter.FragmentInfo
				     {
						FragmentType = typeof (MonthlyViewFragment),
                        Icon = "\uF073",
					    Title = "This month",
                        ViewModel = ViewModel.Monthly
				     },
				     new MvxFragmentStatePagerAdapter.FragmentInfo
				     {
						FragmentType = typeof (MonthlyViewFragment),
                        Icon ="\uF073",
					    Title = "Last month",
                        ViewModel = ViewModel.LastMonthly
				     }
			    };

                // The state pager adapter uses the activity's support fragment manager, so the tab
                // fragments are owned by the activity rather than nested in this fragment.
                t.Adapter = new MvxFragmentStatePagerAdapter(Activity, Activity.SupportFragmentManager, _tabseOption);
            }


            // Linking the tab strip takes its titles from the adapter and keeps tab selection and
            // pager swipes in step.
            t1.SetupWithViewPager(t);

            var showtemplateButton = view.FindViewById<ImageButton>(Resource.Id.showtemplates);
            showtemplateButton.Click += Showtemplatebutton_Click;

            // Survey categories have no template list, so the button is removed from the layout
            // entirely.
            if (ViewModel.Category.CategoryTypeName == "Survey")
            {
                showtemplateButton.Visibility = ViewStates.Gone;
            }
            var RefreshButton = view.FindViewById<ImageButton>(Resource.Id.refreshauditsummary);
            RefreshButton.Click += Rfreshbutton_Click;
            if (ViewModel != null)
            {
                // Loads the summary data as soon as the view is built, without waiting for a
                // refresh tap.
                ViewModel.RefreshCommand.Execute();
            }
     
            return view;
        }

        private void Rfreshbutton_Click(object sender, EventArgs e)
        {
            ViewModel.RefreshCommand.Execute();
        }

    

    private void Showtemplatebutton_Click(object sender, EventArgs e)
        {
            // The current category's id is passed so the templates shown belong to that category.
            ViewModel.ShowTemplatesCommand.Execute(ViewModel.Category.AuditCategoryId);
        }


    }
}
