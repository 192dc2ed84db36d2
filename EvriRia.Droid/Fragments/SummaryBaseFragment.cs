/*
 * Shared base for the daily, weekly and monthly summary tabs. After the layout is inflated, it
 * attaches click handlers to eight table rows and builds start and end date strings from viewType,
 * which subclasses must set beforehand. Each row click builds a Filter from those dates plus
 * either a status id or a result letter, keeps it in the filter field, and executes the view
 * model's ViewChangeCommand with it. A click on the goal row instead calls ShowNotifaction, and
 * only for Survey categories. The public vm field is set here and set again by subclasses after
 * base.OnCreateView.
 */
using System;
using System.Globalization;
using Ralvavex.RenroZo.Audit.Model;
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
	/// Summary base fragment.
	/// </summary>
	public class SummaryBaseFragment : BaseFragment
	{
		/// <summary>
		/// Read by the date switch in OnCreateView, so subclasses must assign it before calling the
		/// base.
		/// </summary>
		protected ViewType viewType;

		/// <summary>
		/// Formatted yyyy/MM/dd. In each of the three handled view types the end date is tomorrow.
		/// </summary>
		string _startdate;
		string _enddate;

		public DashBoardViewModel vm;

		private Filter filter;
		/// <summary>
		/// Gets the fragment identifier.
		/// </summary>
		/// <value>The fragment identifier.</value>
		protected override int FragmentId
		{
			get {
				// Default layout; the subclasses also return this same resource.
				return Resource.Layout.DailyViewFragment;
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);


			var Golarow = view.FindViewById<TableRow>(Resource.Id.Golarow);
			var Inprogrow = view.FindViewById<TableRow>(Resource.Id.Inprogrow);
			var Auditcompleterow = view.FindViewById<TableRow>(Resource.Id.Auditcompleterow);
			var Failedauditrow = view.FindViewById<TableRow>(Resource.Id.Failedauditrow);
			var Passedrow = view.FindViewById<TableRow>(Resource.Id.Passedrow);
			var Totalrow = view.FindViewById<TableRow>(Resource.Id.Totalrow);
			var Pendingreviewdrow = view.FindViewById<TableRow>(Resource.Id.Pendingreviewdrow);
			var AuditSubmitrow = view.FindViewById<TableRow>(Resource.Id.auditsubmittedrow);

			// Handlers attach to the rows of each newly inflated view, once per OnCreateView.
			Golarow.Click += InGoal_Click;
			Inprogrow.Click += inprogressrow_Click;
			Auditcompleterow.Click += Auditcompleterow_Click;
			Failedauditrow.Click += Failedauditrow_Click;
			Passedrow.Click += Passedrow_Click;
			Totalrow.Click += Totalrow_Click;
			Pendingreviewdrow.Click += Pendingreviewdrow_Click;
			AuditSubmitrow.Click += AuditSubmitrow_Click;


			vm = (DashBoardViewModel)ViewModel;

			// Today runs from today to tomorrow. Week starts at StartOfWeek(DayOfWeek.Monday).
			// Month starts at FirstDayOfCurrentMonth. Any other viewType leaves both strings as
			// they were, which is null on first creation.
			switch (viewType)
			{
				case ViewType.Today:
					// With InvariantCulture the slash in the format stays a slash; a device
					// culture could substitute its own date separator.
					_startdate = DateTime.Now.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
					_enddate = DateTime.Now.AddDays(1).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
					break;

				case ViewType.Week:

					_startdate = DateTime.Now.StartOfWeek(DayOfWeek.Monday).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
					_enddate = DateTime.Now.AddDays(1).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
					break;

				case ViewType.Month:

					_startdate = DateTimeExtensions.FirstDayOfCurrentMonth().ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
					_enddate = DateTime.Now.AddDays(1).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
					break;
			}



			return view;
		}

		void InGoal_Click(object sender, EventArgs e)
		{
			// Any exception raised while checking the category or notifying is caught and ignored,
			// so this click cannot propagate an error.
			try
			{
				if(vm!=null && vm.Category.CategoryTypeName=="Survey"){
				vm.ShowNotifaction();
				}
			}
			catch (Exception)
			{ 
			}
		}

		void Pendingreviewdrow_Click(object sender, EventArgs e)
		{
			// Status-based filters assign StatusId and never set Result.
			filter = new Filter
			{
				StartDate = _startdate,
				EndDate = _enddate,
				StatusId = (int)AuditEventStatus.InReview
			};
			// Replaces any earlier filter from a previous row click.
			vm.ViewChangeCommand.Execute(filter);
		}

		void AuditSubmitrow_Click(object sender, EventArgs e)
		{
			filter = new Filter
			{
				StartDate = _startdate,
				EndDate = _enddate,
				StatusId = (int)AuditEventStatus.Submitted
			};
			vm.ViewChangeCommand.Execute(filter);
		}

		void Totalrow_Click(object sender, EventArgs e)
		{
			// The total, passed and failed rows filter by a result letter and leave StatusId
			// unassigned.
			filter = new Filter
			{
				StartDate = _startdate,
				EndDate = _enddate,
				Result = "A"
			};
			vm.ViewChangeCommand.Execute(filter);
		}

		void Passedrow_Click(object sender, EventArgs e)
		{
			filter = new Filter
			{
				StartDate = _startdate,
				EndDate = _enddate,
				Result = "P"
			};
			vm.ViewChangeCommand.Execute(filter);
		}

		void Failedauditrow_Click(object sender, EventArgs e)
		{
			filter = new Filter
			{
				StartDate = _startdate,
				EndDate = _enddate,
				Result = "F"
			};
			vm.ViewChangeCommand.Execute(filter);
		}

		void Auditcompleterow_Click(object sender, EventArgs e)
		{
			filter = new Filter
			{
				StartDate = _startdate,
				EndDate = _enddate,
				StatusId = (int)AuditEventStatus.Completed
			};
			vm.ViewChangeCommand.Execute(filter);
		}

		void inprogressrow_Click(object sender, EventArgs e)
		{
			// Same pattern as the other status rows, using InProgress.
			filter = new Filter
			{
				StartDate = _startdate,
				EndDate = _enddate,
				StatusId = (int)AuditEventStatus.InProgress
			};
			vm.ViewChangeCommand.Execute(filter);
		}
    }
}
