/*
 * Acts as the shell view model: it exposes user, customer and facility labels and offers
 * navigation to the home, search, notification and settings screens. The constructor subscribes to
 * messages. CustomerSelected re-raises the Customer and Facility labels, while SignOut and
 * SessionTimeoutOk log off and return to login. Home and Setting are created and started on first
 * read and then cached. ShowNotification first reloads the user's tasks into the static
 * AuditBaseViewModel badge fields, then opens the search results with them.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvriRia.Core.Services;
using Ralvavex.RenroZo.Audit.Model;
using MvvmCross.Core.ViewModels;
using Plugin.Settings.Abstractions;
using Plugin.Settings;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using EvriRia.Core.Messages;
using MvvmCross.Platform.Platform;
using Chance.MvvmCross.Plugins.UserInteraction;
using EvriRia.Core.Models;

namespace EvriRia.Core.ViewModels
{
    public class MainViewModel : BaseViewModel
    {
         
        IMvxMessenger _messenger;
        /// <summary>
        /// Keeps the subscription made in InitMessenger referenced for the lifetime of the view
        /// model.
        /// </summary>
        MvxSubscriptionToken _token;
        private HomeViewModel _home;
        private SettingsViewModel _setting;

        public MainViewModel()
        {
            // Subscribes at construction, so each instance listens before any navigation happens.
            InitMessenger();
        }

        private void InitMessenger()
        {
            _messenger = Mvx.Resolve<IMvxMessenger>();
            _token = _messenger.SubscribeOnMainThread<AuditEventMessage>(this.OnMessage);
        }

        private void OnMessage(AuditEventMessage obj)
        {
            switch(obj.MessageType)
            {
                case EvriRia.Core.Messages.MessageType.CustomerSelected:
                    // Only notifications are raised, because both properties read straight from
                    // Usercontext when they are read.
                    RaisePropertyChanged(() => Customer);
                    RaisePropertyChanged(() => Facility);
                    break;
                case EvriRia.Core.Messages.MessageType.SignOut:
                // Both message types fall through to the same sign-out.
                case EvriRia.Core.Messages.MessageType.SessionTimeoutOk:
                    Signout();
                    break;
            }
        }

        public void ShowHome()
        {
            this.ShowViewModel<HomeViewModel>();
        }
        public void ShowSearch()
        {
            this.ShowViewModel<AuditSearchViewModel>();
        }

        public async void ShowNotification()
        {
            // The await makes the navigation pass the freshly loaded BadgeFilter; if loading
            // fails, the count is zeroed but the filter list from an earlier load is passed.
            await GetCategories();
            this.ShowViewModel<AuditSearchResultViewModel>(new AuditEventParam { Param = AuditBaseViewModel.BadgeFilter });
        }


        /// <summary>
        /// Despite its name, this loads the user's tasks rather than categories, using the same
        /// task-to-Filter mapping as HomeViewModel. It updates only the static badge fields, not
        /// any instance property.
        /// </summary>
        private async System.Threading.Tasks.Task GetCategories()
        {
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
                    // BadgeFilter is left unchanged here, so only the count reflects the failure.
                    AuditBaseViewModel.BadgeCount = 0;
                    return;
                }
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
                // For example, five returned tasks give five filters and a static badge count of
                // 5.
                AuditBaseViewModel.BadgeCount = response.Result.Count;
            });
        }

        public void ShowProfile()
        {
            this.ShowViewModel<SettingsViewModel>();
        }

        public string User
        {
            get
            {
                // Produces "Last,First"; if the user is missing, each null part concatenates as
                // empty and the result is ",".
                return Usercontext?.LoginStatus?.User?.LastName + "," + Usercontext?.LoginStatus?.User?.FirstName;
            }
        }

        public string Customer
        {
            get
            {
                return Usercontext?.CurrentCustomer?.Name;
            } 
        }

        public string Facility
        {
            get
            {
                return Usercontext?.CurrentFacility?.Value;
            }
        }

        public List<Category> categoryData
        {
            get
            {
                // Reads the category list that SettingsViewModel stores in the user context after
                // a save.
                return Usercontext?.CategoriesData;
            }
        }

        public void Signout()
        {
            this.Usercontext.LogOff();
            this.ShowViewModel<LoginViewModel>();
        }

        public bool SettingToComplete
        {
            get
            {
                // True when no default customer is set, and also when Usercontext itself is null.
                return Usercontext?.CurrentCustomer == null;
            }
        }
        public HomeViewModel Home
        {
            get
            {
                // Created directly rather than through navigation, and started on first read only;
                // later reads return the same instance without starting it again.
                if (_home == null)
                {
                    _home = new HomeViewModel();
                    _home.Start();
                }
                return _home;
            }
        }
        public SettingsViewModel Setting
        {
            get
            {
                if (_setting == null)
                {
                    // Like Home, this is created once per MainViewModel, and its constructor adds
                    // its own messenger subscription.
                    _setting = new SettingsViewModel();
                    _setting.Start();
                }
                return _setting;
            }
        }
        public MvxSubscriptionToken Token
        {
            get { return _token; }
            set { _token = value; }
        }
    }
}
