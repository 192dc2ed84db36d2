/*
 * Shows the summary tab for the current week. It sets viewType to Week before the shared summary
 * base computes the date range, then looks up the rows it may alter. It binds a progress indicator
 * to the view model's IsBusy flag and applies that binding at once. For Survey categories it
 * relabels the goal and total rows and hides the in-progress and pending-review rows.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using EvriRia.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Views;
using UniversalImageLoaderBinding.Plugins.Droid;
using EvriRia.Droid.Views;
using EvriRia.Core.Services;

namespace EvriRia.Droid.Fragments
{
	/// <summary>
	/// Weekly view fragment.
	/// </summary>
	[Register("evriria.droid.fragments.WeeklyViewFragment")]
	public class WeeklyViewFragment : SummaryBaseFragment
	{

		/// <summary>
		/// Looked up again on every OnCreateView, so these refer only to the most recently created
		/// view.
		/// </summary>
		BindableProgress bindableProgress;
		TableRow Golarow, Pendingreviewdrow, Inprogrow;
		TextView totalLabel;
		TextView totalLabel_value;
		TextView followup_value;
		TextView goal_Text, goal_Text_value, pending_Text_value;
		View viewgoalrow, viewprogresrow;

		public override string UniqueImmutableCacheTag
		{
			get
			{
				// Derived from this instance's hash code, so each instance gets its own cache tag.
				return GetHashCode().ToString();
			}
		}
		/// <summary>
		/// Gets the fragment identifier.
		/// </summary>
		/// <value>The fragment identifier.</value>
		protected override int FragmentId
		{
			get {
				// Reuses the daily layout, which all three summary tabs share.
				return Resource.Layout.DailyViewFragment;
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Must precede base.OnCreateView. With Week, the range runs from
			// StartOfWeek(DayOfWeek.Monday) to tomorrow.
			viewType = ViewType.Week;


			var view = base.OnCreateView(inflater, container, savedInstanceState);


			Golarow = view.FindViewById<TableRow>(Resource.Id.Golarow);
			Pendingreviewdrow = view.FindViewById<TableRow>(Resource.Id.Pendingreviewdrow);
			goal_Text = view.FindViewById<TextView>(Resource.Id.goal_Text);
			goal_Text_value = view.FindViewById<TextView>(Resource.Id.goal_Text_value);
			pending_Text_value = view.FindViewById<TextView>(Resource.Id.pending_Text_value);
			totalLabel_value = view.FindViewById<TextView>(Resource.Id.totalLabel_value);
			followup_value = view.FindViewById<TextView>(Resource.Id.followup_value);
			totalLabel = view.FindViewById<TextView>(Resource.Id.totalLabel);
			Inprogrow = view.FindViewById<TableRow>(Resource.Id.Inprogrow);
			viewgoalrow = view.FindViewById<View>(Resource.Id.viewgoalrow);
			viewprogresrow = view.FindViewById<View>(Resource.Id.viewprogresrow);




			bindableProgress = new BindableProgress(Context, "Please wait...");

			// Applied at once, before vm is read, so the busy binding is independent of the survey
			// changes.
			var set = this.CreateBindingSet<WeeklyViewFragment, DashBoardViewModel>();
			set.Bind(bindableProgress).For(p => p.Visible).To(x => x.IsBusy);
			set.Apply();

			vm = (DashBoardViewModel)ViewModel;

			// For Survey, PENDING replaces the goal label, and the follow-up count replaces the
			// total value. The in-progress and pending-review rows, plus viewgoalrow and
			// viewprogresrow, are hidden. Otherwise the layout is left as inflated.
			if (vm != null && vm.Category != null && vm.Category.CategoryTypeName == "Survey")
			{
				goal_Text.Text = "PENDING";
				goal_Text_value.Visibility = ViewStates.Gone;
				pending_Text_value.Visibility = ViewStates.Visible;
				totalLabel_value.Visibility = ViewStates.Gone;
				followup_value.Visibility = ViewStates.Visible;
				totalLabel.Text = "FOLLOWUP COUNT";

				Inprogrow.Visibility = ViewStates.Gone;
				viewprogresrow.Visibility = ViewStates.Gone;
				viewgoalrow.Visibility = ViewStates.Gone;
				Pendingreviewdrow.Visibility = ViewStates.Gone;
			}


			return view;
		}

	}
}
