/*
 * Runs a dashboard summary screen that shows audit counts for today, this week, this month, last
 * week and last month, each held in its own lazily created dashboard view model. RealInit reads a
 * HomeViewModel from the JSON text of the navigation parameter, shows the daily dashboard first,
 * copies the chosen category into all five dashboards and then calls RefreshData. RefreshData
 * requests the five date ranges at once and writes each result into the matching dashboard. The
 * commands open a search-result list for a filter, or the templates of a category.
 */
using System;
using System.Globalization;
using EvriRia.Core.Models;
using EvriRia.Core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using Ralvavex.RenroZo.Audit.Model;
using EvriRia.Core.Messages;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using Newtonsoft.Json;
using Action = System.Action;

namespace EvriRia.Core.ViewModels
{
	public class SummaryViewModel : BaseViewModel<AuditEventParam>
	{
		/// <summary>
		/// Each field is filled on first read of its property below, so every range keeps one
		/// dashboard instance for the life of this view model.
		/// </summary>
		DashBoardViewModel _daily, _weekly, _monthly,_lastweekly,_lastmonthly;

		public DashBoardViewModel Daily => _daily ?? (_daily = new DashBoardViewModel(ViewType.Daily));
		public DashBoardViewModel Weekly => _weekly ?? (_weekly = new DashBoardViewModel(ViewType.Weekly));
		public DashBoardViewModel Monthly => _monthly ?? (_monthly = new DashBoardViewModel(ViewType.Monthly));
		public DashBoardViewModel LastWeekly => _lastweekly ?? (_lastweekly = new DashBoardViewModel(ViewType.LastWeek));
		public DashBoardViewModel LastMonthly => _lastmonthly ?? (_lastmonthly = new DashBoardViewModel(ViewType.LastMonth));

		protected override void RealInit(AuditEventParam param)
		{
			IsBusy = true;
			// Param is turned into text and parsed as JSON, so it must carry the serialized
			// HomeViewModel.
			var unparsedobj = param.Param.ToString();
			HomeViewModel = Mvx.Resolve<IMvxJsonConverter>().DeserializeObject<HomeViewModel>(unparsedobj);

			DashBoardSummary = Daily;
			Category = HomeViewModel.SelectedCategory;
			RefreshData();
		}

		public HomeViewModel HomeViewModel { get; set; }

		private Category _category;
		public Category Category
		{
			get { return _category; }
			set
			{
				_category = value;
				// Every dashboard gets the same category, and reading each property here creates
				// any dashboard not yet built.
				Weekly.Category = value;
				Monthly.Category = value;
				Daily.Category = value;
				LastWeekly.Category = value;
				LastMonthly.Category = value;
				RaisePropertyChanged(() => Category);
			}
		}

		private DashBoardViewModel _dashboardsummary;
		public DashBoardViewModel DashBoardSummary
		{
			get { return _dashboardsummary; }
			set
			{
				_dashboardsummary = value;
				RaisePropertyChanged(() => DashBoardSummary);
			}
		}

		private MvxCommand _refreshcommand;
		public System.Windows.Input.ICommand RefreshCommand
		{
			get
			{
				_refreshcommand = _refreshcommand ?? new MvxCommand(RefreshData);
				return _refreshcommand;
			}
		}

		private MvxCommand<int> _showtemplatescommand;
		public System.Windows.Input.ICommand ShowTemplatesCommand
		{
			get
			{
				_showtemplatescommand = _showtemplatescommand ?? new MvxCommand<int>(OnViewTemplates);
				return _showtemplatescommand;
			}
		}

		private MvxCommand<Filter> _viewchangecommand;
		public System.Windows.Input.ICommand ViewChangeCommand
		{
			get
			{
				_viewchangecommand = _viewchangecommand ?? new MvxCommand<Filter>(OnViewChange);
				return _viewchangecommand;
			}
		}

		public void ShowNotifaction()
		{
			AuditEventParam search = new AuditEventParam();
			search.Param = AuditBaseViewModel.BadgeFilter;
			ShowViewModel<AuditSearchResultViewModel>(search);
		}

		void OnViewChange(Filter criteria)
		{
			try
			{
				IsBusy = true;
				// The view's filter is completed with the current user, customer and facility;
				// unlike GetDashBoardByDate, none of these reads guards against null.
				criteria.UserId = Usercontext.LoginStatus.User.UserId;
				criteria.CustId = Usercontext.CurrentCustomer.CustId;
				criteria.Facility = Usercontext.CurrentFacility.Value;
				Auditservice.GetDashBoarddetails(criteria).ContinueWith(
					response =>
					{
						IsBusy = false;
						// For the Survey category with the in-progress status, the badge-filter
						// search opens instead, and this happens before the fault check, so a
						// failed request still opens it.
						if (Category.CategoryTypeName == "Survey")
						{
							if (criteria.StatusId == (int)AuditEventStatus.InProgress)
							{
								ShowNotifaction();
								return;
							}
						}
						if (response.IsFaulted)
						{
							ReportError(response.Exception);
							return;
						}
						var lstCustomAudit = response.Result.Result;
						// A null or empty result list ends the continuation without opening
						// anything.
						if (!(lstCustomAudit?.Count > 0)) return;
						// Matching is on text, so category id 7 keeps only audits whose
						// CategoryFilter is exactly "7".
						var data = lstCustomAudit.FindAll(audit => audit.CategoryFilter == Category.AuditCategoryId.ToString() );
						if (data.Count <= 0) return;
						AuditEventParam search = new AuditEventParam();
						search.Param = data;
						ShowViewModel<AuditSearchResultViewModel>(search);
					});
			}
			catch (Exception ex)
			{
				// Only exceptions thrown while starting the request land here; a faulted request
				// is handled in the continuation.
				IsBusy = false;
				ReportError(ex);
			}
		}

		void OnMessage(AuditEventMessage obj)
		{
			switch (obj.MessageType)
			{
				case MessageType.RefreshDashboard:
					RefreshData();
					break;
			}
		}

		void OnViewTemplates(int categoryid)
		{
			var search = new AuditEventParam { Param = categoryid };
			ShowViewModel<AuditViewModel>(search);
		}

		public async void RefreshData()
		{
			var today = DateTime.Today;
			var fstOfMonth = new DateTime(today.Year, today.Month, 1);
			// Adding a month and going back one day gives the month's last day, for example 29 in
			// a leap-year February.
			var lstOfMonth = fstOfMonth.AddMonths(1).AddDays(-1);
			// The five requests run together and IsBusy clears only after all finish; because this
			// method is async void, callers such as RealInit do not wait for it.
			await System.Threading.Tasks.Task.WhenAll(
			GetDashBoardByDate(ViewType.Daily, today, today.AddDays(1)),
			GetDashBoardByDate(ViewType.Weekly, today.StartOfWeek(DayOfWeek.Sunday), today),
			GetDashBoardByDate(ViewType.Monthly, fstOfMonth, lstOfMonth),
			GetDashBoardByDate(ViewType.LastWeek, DateTimeExtensions.FirstDayOfLastWeek(), DateTimeExtensions.LastDayOfLastWeek()),
			GetDashBoardByDate(ViewType.LastMonth, DateTimeExtensions.FirstDayOfLastMonth(), DateTimeExtensions.LastDayOfLastMonth()));
			IsBusy = false;
		}

		async System.Threading.Tasks.Task GetDashBoardByDate(ViewType vt, DateTime start, DateTime end)
		{
			Filter criteria = new Filter()
			{
				CustId = Usercontext.CurrentCustomer?.CustId,
				UserId = Usercontext.LoginStatus.User.UserId,
				Facility = Usercontext.CurrentFacility?.Value,
				StartDate = start.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture),
				EndDate = end.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture)
			};
			try
			{
				await Auditservice.GetDashBoard(criteria).ContinueWith(result=> {
					// A null result leaves the dashboard with its previous data.
					if (result?.Result == null) return;
					switch (vt)
					{
						case ViewType.Daily:
							Daily.DashBoard = result.Result;
							break;
						case ViewType.Weekly:
							Weekly.DashBoard = result.Result;
							break;
						case ViewType.Monthly:
							Monthly.DashBoard = result.Result;
							// The monthly result is also stored in session data under the customer
							// templates key for other screens.
							Usercontext.SetSessionData(Config.Customertemplates, result.Result);
							break;
						case ViewType.LastWeek:
							LastWeekly.DashBoard = result.Result;
							break;
						case ViewType.LastMonth:
							LastMonthly.DashBoard = result.Result;
							break;
					}
					});
			}
			catch (Exception ex)
			{
				IsBusy = false;
				ReportError(ex);
			}
		}
	}
}
