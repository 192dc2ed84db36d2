/*
 * Dashboard screen model that exposes per-category audit totals and goals and opens search
 * results. Two lists feed it: DashBoard, from which every count and Goal is computed, and
 * DashBoardItemForCategory. Setting either list raises change notifications for all counts so
 * bound views recompute them. Counts and Goal filter by the static category field, which every
 * instance shares, so it must be set before any count is read. ViewChangeCommand and SearchAudits
 * query the audit service asynchronously and open AuditSearchResultViewModel only when rows come
 * back.
 */
using System;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using MvvmCross.Platform;
using System.Linq;
using NodaTime;
using System.Collections.Generic;
using Ralvavex.RenroZo.Audit.Model;
using MvvmCross.Platform.Core;
using EvriRia.Core.Models;

namespace EvriRia.Core.ViewModels
{
    public class DashBoardViewModel : BaseViewModel
    {
        /// <summary>
        /// Source rows for all count properties and Goal; it starts empty, so counts return 0
        /// before data arrives.
        /// </summary>
        private List<Ralvavex.RenroZo.Audit.Model.Dashboard> _dashboard = new List<Ralvavex.RenroZo.Audit.Model.Dashboard>();
        private List<Ralvavex.RenroZo.Audit.Model.Dashboard> _filterdata = new List<Ralvavex.RenroZo.Audit.Model.Dashboard>();
        private ViewType _viewtype;
        /// <summary>
        /// Every instance shares this field and each count reads it, so a null value makes any
        /// count read throw NullReferenceException. It is separate from the instance Category
        /// property below, which only OnViewChange uses.
        /// </summary>
        internal static Ralvavex.RenroZo.Audit.Model.Category category;
        private Ralvavex.RenroZo.Audit.Model.Category _category;
        private MvxCommand<Filter> _viewchangecommand;

        /// <summary>
        /// The view type fixed here selects which target Goal sums and whether that sum is
        /// multiplied by 4.
        /// </summary>
        public DashBoardViewModel(ViewType viewtype)
        {
            _viewtype = viewtype;
        }

        public void ShowNotifaction()
        {
            // Opens the result screen with the badge filter as its parameter, without calling the
            // service.
            var _criteria = new AuditEventParam { Param = AuditBaseViewModel.BadgeFilter };
            ShowViewModel<AuditSearchResultViewModel>(_criteria);
        }

        public void SearchAudits(Filter filter)
        {
            // The try only covers exceptions thrown while starting Search; faults in the returned
            // task surface through IsFaulted in the continuation instead.
            try
            {
                Auditservice.Search(filter).ContinueWith(response =>
                {
                    if (response.IsFaulted)
                    {
                        ReportError(response.Exception);
                        return;
                    }


                    // This is the task's result, then the list carried by the service response; a
                    // null or empty list fails the Count check and leads to the alert.
                    List<Filter> result = response.Result.Result;
                    if (result?.Count > 0)
                    {
                        var _criteria = new AuditEventParam { Param = result };
                        this.ShowViewModel<AuditSearchResultViewModel>(_criteria);

                    }
                    else
                        AuditBaseViewModel.Alert(this, "No Audits found for the search");
                });

            }
            catch (Exception ex)
            {
                ReportError(ex);
            }
        }

        #region Public Properties
        public List<Ralvavex.RenroZo.Audit.Model.Dashboard> DashBoardItemForCategory
        {
            get
            {
                return _filterdata;
            }
            set
            {
                _filterdata = value;
                RaisePropertyChanged(() => PassCount);
                RaisePropertyChanged(() => InProgressCount);
                RaisePropertyChanged(() => FailCount);
                RaisePropertyChanged(() => TotalCount);
                RaisePropertyChanged(() => Goal);
                RaisePropertyChanged(() => PendingReviewCount);
                RaisePropertyChanged(() => CompletedCount);
                RaisePropertyChanged(() => PendingCount);
                RaisePropertyChanged(() => FollowUpCount);
                RaisePropertyChanged(() => SubmitedCount);
            }
        }
        public List<Ralvavex.RenroZo.Audit.Model.Dashboard> DashBoard
        {
            get
            {
                return _dashboard;
            }
            set
            {
                _dashboard = value;
                RaisePropertyChanged(() => PassCount);
                RaisePropertyChanged(() => InProgressCount);
                RaisePropertyChanged(() => FailCount);
                RaisePropertyChanged(() => TotalCount);
                RaisePropertyChanged(() => Goal);
                RaisePropertyChanged(() => PendingReviewCount);
                RaisePropertyChanged(() => CompletedCount);
                RaisePropertyChanged(() => PendingCount);
                RaisePropertyChanged(() => FollowUpCount);
                RaisePropertyChanged(() => SubmitedCount);
            }
        }

        public Ralvavex.RenroZo.Audit.Model.Category Category
        {
            get { return _category; }
            set
            {
                _category = value;
                RaisePropertyChanged(() => Category);
            }
        }
        public ICommand ViewChangeCommand
        {
            get
            {
                // Created on first read and reused after that, so bindings always get the same
                // command.
                _viewchangecommand = _viewchangecommand ?? new MvxCommand<Filter>(OnViewChange);
                return _viewchangecommand;
            }
        }
        #endregion

        private void OnViewChange(Filter criteria)
        {
            try
            {
                // A null criteria or a null part of the user context throws here, and the catch
                // clears IsBusy and reports it.
                IsBusy = true;
                criteria.UserId = Usercontext.LoginStatus.User.UserId;
                criteria.CustId = Usercontext.CurrentCustomer.CustId;
                criteria.Facility = Usercontext.CurrentFacility.Value;
                Auditservice.GetDashBoarddetails(criteria).ContinueWith(response =>
                {
                    // Cleared before the fault check, so the busy state ends on both the error
                    // path and the success path.
                    IsBusy = false;
                    if (response.IsFaulted)
                    {
                        ReportError(response.Exception);
                        return;
                    }

                    var result = response.Result.Result;
                    if (result?.Count > 0)
                    {
                        // Keeps rows whose CategoryFilter equals the selected category id as text.
                        // With Category null the right side is null, so only rows with a null
                        // CategoryFilter match. When nothing matches, nothing is shown and no
                        // alert is raised.
                        var tasks = result.FindAll(audit => audit.CategoryFilter == Category?.AuditCategoryId.ToString());
                        if (tasks.Count > 0)
                        {
                            var _criteria = new AuditEventParam { Param = tasks };
                            this.ShowViewModel<AuditSearchResultViewModel>(_criteria);
                        }
                    }
                    
                });

            }
            catch (Exception ex)
            {
                IsBusy = false;
                ReportError(ex);
            }
        }

        #region Dasboard Counts
        /// <summary>
        /// Rows with a non-positive CountPass are skipped, so values 3, 0 and -1 for the category
        /// give 3.
        /// </summary>
        public int PassCount => this.DashBoard.Where(x => x.CountPass > 0 && x.AuditCategoryId == category.AuditCategoryId).Sum(s => s.CountPass);

        public int PendingCount => this.DashBoard.Where(x => x.PendingTasks > 0 && x.AuditCategoryId == category.AuditCategoryId).Sum(s => s.PendingTasks);

        public int FailCount => this.DashBoard.Where(x => x.CountFailed > 0 && x.AuditCategoryId == category.AuditCategoryId).Sum(s => s.CountFailed);

        public int FollowUpCount => this.DashBoard.Where(x => x.FollowUp > 0 && x.AuditCategoryId == category.AuditCategoryId).Sum(s => s.FollowUp);

        /// <summary>
        /// Unlike PassCount, no positive filter is applied here, so negative values lower the sum;
        /// CompletedCount and SubmitedCount work the same way.
        /// </summary>
        public int InProgressCount => this.DashBoard.Where(x => x.AuditCategoryId == category.AuditCategoryId).Sum(s => s.CountInProgress);

        public int TotalCount => this.DashBoard.Where(x => x.CountTotal > 0 && x.AuditCategoryId == category.AuditCategoryId).Sum(s => s.CountTotal);

        public int CompletedCount => this.DashBoard.Where(x => x.AuditCategoryId == category.AuditCategoryId).Sum(s => s.ReviewSignOff);

        public int SubmitedCount => this.DashBoard.Where(x => x.AuditCategoryId == category.AuditCategoryId).Sum(s => s.CountSubmitted);

        public int PendingReviewCount => this.DashBoard.Where(x => x.ReviewInProgress > 0 && x.AuditCategoryId == category.AuditCategoryId).Sum(s => s.ReviewInProgress);

        public int Goal
        {
            get
            {
                // One row is kept per AuditTypeId before the category and active-template filter
                // runs, so each type's target is counted at most once even if it appears in
                // several rows.
                List<Ralvavex.RenroZo.Audit.Model.Dashboard> activeTypes = (from x in DashBoard.DistinctBy(x => x.AuditTypeId) where x.AuditCategoryId == category.AuditCategoryId && x.IsTemplateActive select x).ToList();
                switch (_viewtype)
                {
                    case ViewType.Daily:
                        return activeTypes.Sum(x => x.TypeDailyTarget);                      
                    case ViewType.Weekly:
                        return activeTypes.Sum(x => x.TypeWeeklyTarget);
                    case ViewType.Monthly:
                        // The monthly goal is four weekly targets: weekly targets of 5 and 3 give
                        // 8, so the goal is 32.
                        return activeTypes.Sum(x => x.TypeWeeklyTarget) * 4;                      
                    // LastWeek and LastMonth reuse the Weekly and Monthly formulas.
                    case ViewType.LastWeek:
                        return activeTypes.Sum(x => x.TypeWeeklyTarget);
                    case ViewType.LastMonth:
                        return activeTypes.Sum(x => x.TypeWeeklyTarget) * 4;                      
                    default:
                        // Any other view type has no goal.
                        return 0;

                }
            }
        }
        #endregion
    }
}
