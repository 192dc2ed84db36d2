/*
 * Loads the dashboard data for the current default customer and facility: the category list, bound
 * through Categories, and the user's task count, bound through BadgeCount. Start subscribes to the
 * messenger once and then refreshes. A ReloadDashboard message or RefreshCommand runs the same
 * refresh. Task results are turned into Filter objects and stored in the static
 * AuditBaseViewModel.BadgeFilter and BadgeCount, so ShowNotifaction and other view models can open
 * the search results from them. Selecting a category records it and navigates to the summary view.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;
using Ralvavex.RenroZo.Audit.Model;
using EvriRia.Core.Messages;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Core;
using MvvmCross.Platform;
using EvriRia.Core.Models;

namespace EvriRia.Core.ViewModels
{
    public class HomeViewModel : BaseViewModel
    {
        /// <summary>
        /// Stays null until InitMessenger resolves it, so a non-null value means the subscription
        /// already exists.
        /// </summary>
        IMvxMessenger _messenger;
        List<Category> _categories;
        public List<Category> Categories
        {
            get
            {
                return _categories;
            }
            set
            {
                _categories = value;
                RaisePropertyChanged(() => Categories);
            }
        }

        /// <summary>
        /// A public field rather than a property, so assigning it raises no change notification;
        /// OnCategorySelect writes it.
        /// </summary>
        public Category SelectedCategory;

        int _badgeCount;
        public int BadgeCount
        {
            get
            {
                return _badgeCount;
            }
            set
            {
                _badgeCount = value;
                RaisePropertyChanged(() => BadgeCount);
            }
        }
        MvxCommand<Category> _itemselectedcommand;
        public ICommand ItemSelectedCommand
        {
            get
            {
                // Built on first read and then reused, so every binding gets the same command
                // instance.
                _itemselectedcommand = _itemselectedcommand ?? new MvxCommand<Category>(OnCategorySelect);
                return _itemselectedcommand;
            }
        }
        /// <summary>
        /// Stores the category both here and in the static DashBoardViewModel.category, then passes
        /// this view model itself as the navigation Param.
        /// </summary>
        private void OnCategorySelect(Category value)
        {
            SelectedCategory = value;
            DashBoardViewModel.category = value;
            this.ShowViewModel<SummaryViewModel>(new AuditEventParam { Param = this });
        }

        MvxCommand<Category> _refreshcommand;
        public ICommand RefreshCommand
        {
            get
            {
                // The Category argument of the command is ignored; every refresh reloads from the
                // user context.
                _refreshcommand = _refreshcommand ?? new MvxCommand<Category>(OnRefreshData);
                return _refreshcommand;
            }
        }
        private void OnRefreshData(Category obj)
        {
            RefreshDashboard();
        }
        /// <summary>
        /// Holds the messenger subscription so it stays referenced for as long as this view model
        /// is alive.
        /// </summary>
        public MvxSubscriptionToken Token
        {
            get;
            private set;
        }
        private void InitMessenger()
        {
            // Makes the method idempotent, so a second Start does not add a second subscription,
            // which would refresh twice per message.
            if (this._messenger != null)
            {
                return;
            }
            this._messenger = Mvx.Resolve<IMvxMessenger>();
            Token = this._messenger.SubscribeOnMainThread<AuditEventMessage>(this.OnMessage);
        }

        protected List<Dashboard> Dashboard = new List<Dashboard>();
        private void OnMessage(AuditEventMessage obj)
        {
            // Only ReloadDashboard is handled; every other message type is ignored.
            if (obj.MessageType != EvriRia.Core.Messages.MessageType.ReloadDashboard)
                return;
            RefreshDashboard();
        }

        public void Signout()
        {
            this.Usercontext.LogOff();
            this.ShowViewModel<LoginViewModel>();
        }
        public void ShowNotifaction()
        {
            // Uses whatever filter list the last completed task load stored; if none has
            // completed, the static field keeps its earlier value.
            this.ShowViewModel<AuditSearchResultViewModel>(new AuditEventParam { Param = AuditBaseViewModel.BadgeFilter });
        }

        public override void Start()
        {
            // Subscribing before the first load lets a ReloadDashboard sent while that load runs
            // still trigger a refresh.
            this.InitMessenger();
            base.Start();
            RefreshDashboard();
        }

        private void RefreshDashboard()
        {
            // Each guard logs a warning and returns, leaving Categories and BadgeCount at their
            // previous values.
            if (this.Usercontext == null)
            {
                Mvx.Warning("HomeViewModel:_logincontext object failed to initialize");
                return;
            }

            if (this.Auditservice == null)
            {
                Mvx.Warning("HomeViewModel:auditservice object failed to initialize");
                return;
            }

            // Both a default customer and a facility value are required before any service call is
            // made.
            if (this.Usercontext.CurrentCustomer == null || this.Usercontext.CurrentFacility.Value == null)
            {
                Mvx.Warning("HomeViewModel:Default customer and Facility has to be setup first");
                return;
            }
            // GetCategories is async void, so this call returns at its first await and the refresh
            // runs on without being observed.
            GetCategories();
        }

        private async void GetCategories()
        {
            // Categories are loaded first and the task request starts only after this continuation
            // ends; a faulted or null result leaves Categories unchanged but still goes on to the
            // task load.
            await Auditservice.GetCategories(Usercontext.CurrentCustomer?.CustId, Usercontext.LoginStatus.User.UserId, "All").ContinueWith((result) =>
            {
                if (result.IsFaulted || result.Result == null)
                {
                    return;
                }
                Categories = result.Result;
            });

            var tsk = new UserTask
            {
                UserId = Usercontext.LoginStatus.User.UserName,
                CustId = Usercontext.CurrentCustomer.CustId,
                Facility = Usercontext.CurrentFacility.Value
            };

            await Auditservice.GetTaskForUser(tsk).ContinueWith((response) =>
            {
                if (response.IsFaulted || response.Result == null)
                {
                    // On failure the badge is zeroed both here and in the static copy, while
                    // BadgeFilter keeps its previous list.
                    BadgeCount = AuditBaseViewModel.BadgeCount = 0;
                    return;
                }

                // Each returned task becomes one Filter; AuditDate is left at the default
                // DateTime, and Status receives the task's UserId.
                var fil = new List<Filter>();
                foreach (var s in response.Result)
                {
                    var f = new Filter
                    {
                        Auditee = s.UserName,
                        AuditTypeDescription = s.SurveyRuleName,
                        AuditReference = s.TemplateName,
                        TemplateId = s.AuditTemplateId,
                        TemplateName = s.TemplateName,
                        Status = s.UserId,
                        AuditDate = new DateTime(),
                        AuditId = s.AuditTypeId,
                        CanAccess = s.CanAccess,
                        SurveyTaskId = s.SurveyTaskId
                    };
                    fil.Add(f);
                }

                AuditBaseViewModel.BadgeFilter = fil;
                // Both counts come from the result size; for example, three returned tasks give
                // three filters and a badge of 3.
                BadgeCount = AuditBaseViewModel.BadgeCount = response.Result.Count;
            });
        }

    }

    /// <summary>
    /// Lazily yields the first element seen for each key and skips later elements whose key
    /// repeats; keys are compared with the default equality comparer. For example, keys a, b, a
    /// yield only the first two elements.
    /// </summary>
    internal static class MoreLinq
    {
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source,
                                                                    Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> seenKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
    }
}
