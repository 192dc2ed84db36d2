/*
 * Lets the user choose a default customer and facility and save them as the user's preference. The
 * constructor subscribes to messages: CustomerSelected, from the lookup screen, sets the customer
 * and clears the facility, while FacilitySelected sets the facility. Start sends a user who is not
 * logged in to login and seeds the selection from the user context. A successful save updates the
 * context, clears cached customer templates, refreshes the labels, alerts, broadcasts
 * ReloadDashboard and reloads categories. If that category load succeeds, it navigates to
 * MainViewModel and closes this screen.
 */
using System;
using System.Windows.Input;
using System.Net.Http;
using Ralvavex.RenroZo.Audit.Model;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using EvriRia.Core.Messages;
using EvriRia.Core.Models;
using ValueDescription = EvriRia.Core.Models.ValueDescription;

namespace EvriRia.Core.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        IMvxMessenger _messenger;
        MvxSubscriptionToken _token;

        public string CurrentCustomer
        {
            get
            {
                return Usercontext?.CurrentCustomer?.Name;
            }
        }

        public string CurrentFacility
        {
            get
            {
                return Usercontext?.CurrentFacility?.Value;
            }
        }

        public string Message1
        {
            get
            {
                // Reads the user without null checks, so a logged-in context is a precondition for
                // binding this label.
                return "Hi," + Usercontext.LoginStatus.User.FirstName + "  " + Usercontext.LoginStatus.User.LastName;

            }
        }

        public string Message2
        {
            get
            {
                // For example, customer A and facility F give "Your default customer A (F)"; a
                // missing value shows as empty text.
                return "Your default customer " + CurrentCustomer + " (" + CurrentFacility + ")";

            }
        }

        public SettingsViewModel()
        {
            InitMessenger();
        }

        /// <summary>
        /// Does nothing; the overload taking warning is the one that stores a navigation value.
        /// </summary>
        public void Init()
        {
        }
        private void InitMessenger()
        {
            _messenger = Mvx.Resolve<IMvxMessenger>();
            // Subscribes at construction, so selections made in the lookup screens reach this
            // instance while it is alive.
            _token = _messenger.SubscribeOnMainThread<AuditEventMessage>(this.OnMessage);
        }

        private void OnMessage(AuditEventMessage obj)
        {
            switch (obj.MessageType)
            {
                case MessageType.CustomerSelected:
                    SelectedCustomer = (Customer)obj.MessageData;
                    // Clearing the facility forces a new facility choice for the new customer;
                    // SaveSettings returns early until one is picked.
                    SelectedFacility = null;
                    break;
                case MessageType.FacilitySelected:
                    // MessageData is cast directly, so the sender must put a ValueDescription in
                    // it for this message type.
                    SelectedFacility = (ValueDescription)obj.MessageData;
                    break;
            }
        }

 
         public override void Start()
        {

            // Only requests navigation to login; execution continues and still copies the
            // selection below.
            if (!Usercontext.IsLoggedIn())
            {
                ShowViewModel<LoginViewModel>();
            }
            // Seeding from the context means that saving without changes resubmits the current
            // defaults.
            SelectedCustomer = Usercontext?.CurrentCustomer;
            SelectedFacility = Usercontext?.CurrentFacility;
        }

        public void Init(string warning)
        {
            // Receives the warning passed as a navigation parameter and exposes it for binding;
            // the setter is private, so only this method changes it.
            Warning = warning;
        }
        private string _warning;
        public string Warning
        {
            get
            {
                return _warning;
            }
            private set
            {
                _warning = value;
                RaisePropertyChanged(() => Warning);
            }
        }

        private Customer _selectedcustomer;
        public Customer SelectedCustomer
        {
            get
            {
                return _selectedcustomer;
            }
            set
            {
                _selectedcustomer = value;
                RaisePropertyChanged(() => SelectedCustomer);
            }
        }

        private ValueDescription _selectedfacility;
        public ValueDescription SelectedFacility
        {
            get
            {
                return _selectedfacility;
            }
            set
            {
                _selectedfacility = value;
                RaisePropertyChanged(() => SelectedFacility);
            }
        }

        MvxCommand _onCustChange;
        public ICommand OnCustChange
        {
            get
            {
                _onCustChange = _onCustChange ?? new MvxCommand(LoadCustomerLookup);
                return _onCustChange;
            }
        }

        private void LoadCustomerLookup()
        {
            ShowViewModel<CustomerLookupViewModel>();
        }

        MvxCommand _gohome;
        public ICommand GoHome
        {
            get
            {
                _gohome = _gohome ?? new MvxCommand(OnGoHome);
                return _gohome;
            }
        }

        private void OnGoHome()
        {
            // Closes only this settings screen and returns to whatever view lies beneath it.
            Close(this);
        }

        MvxCommand _facilitychangecommand;
        public ICommand FacilityChangeCommand
        {
            get
            {
                _facilitychangecommand = _facilitychangecommand ?? new MvxCommand(LoadFacilityLookup);
                return _facilitychangecommand;
            }
        }

        private void LoadFacilityLookup()
        {
            ShowViewModel<FacilityLookupViewModel>();
        }

        MvxCommand _onsave;
        public ICommand OnSaveSetting
        {
            get
            {
                _onsave = _onsave ?? new MvxCommand(SaveSettings);
                return _onsave;
            }
        }

        private MvxSubscriptionToken Token
        {
            get { return _token; }
            set { _token = value; }
        }

        private async void SaveSettings()
        {
            try
            {
                // Both a customer id and a facility value must be non-empty; otherwise the save
                // returns silently without setting IsBusy.
                if ((string.IsNullOrEmpty(SelectedCustomer?.CustId)) || (string.IsNullOrEmpty(SelectedFacility?.Value)))
                    return;
                IsBusy = true;
                var pref = new UserPreference
                {
                    DefaultCustId = SelectedCustomer.CustId,
                    DefaultFacility = SelectedFacility.Value,
                    UserId = Usercontext.LoginStatus.User.UserId
                };
                // The customer is captured before the await, but the facility is read again from
                // SelectedFacility inside the continuation.
                var cust = SelectedCustomer;
                await this.Auditservice.UpdateUserPreference(pref)
                    .ContinueWith((response) =>
                    {
                        // A null response clears the busy flag and leaves the user context
                        // unchanged.
                        if (response.Result == null)
                        {
                            IsBusy = false;
                            return;
                        }
                        Usercontext.CurrentCustomer = cust;
                        // The new ValueDescription carries only Value; its other members keep
                        // their defaults.
                        Usercontext.CurrentFacility = new ValueDescription
                        {
                            Value = SelectedFacility.Value
                        };
                        // Clears the cached customer templates in the session, so later reads have
                        // to load them for the new customer.
                        Mvx.Resolve<EvriRia.Core.Services.IUserContextService>().SetSessionData(Services.Config.Customertemplates, null);
                        RaisePropertyChanged(() => CurrentFacility);
                        RaisePropertyChanged(() => CurrentCustomer);
                        RaisePropertyChanged(() => Message1);
                        RaisePropertyChanged(() => Message2);
                        IsBusy = false;
                        AuditBaseViewModel.Alert(this, "Preference updated");
                        // Broadcasting ReloadDashboard makes HomeViewModel reload its categories
                        // and badge with the new defaults.
                        SendMessage(MessageType.ReloadDashboard, "", Usercontext.CurrentCustomer);
                        // This call is not awaited, so the outer continuation finishes before the
                        // categories arrive. Navigation to MainViewModel with the login status,
                        // and the close, happen only when a category list is returned.
                        Auditservice.GetCategories(Usercontext.CurrentCustomer?.CustId, Usercontext.LoginStatus.User.UserId, "All").ContinueWith((result) =>
                        {
                            if (result?.Result == null)
                            {
                                return;
                            }
                            Usercontext.CategoriesData = result.Result;
                            this.ShowViewModel<MainViewModel>(Usercontext.LoginStatus);
                            this.Close(this);
                        });
                    });
            
                
            }
            catch (Exception ex)
            {
                // Catches failures in the code before the await and in the awaited continuation;
                // the inner category continuation is not awaited, so its failures never reach this
                // handler.
                IsBusy = false;
                this.ReportError(ex);
            }

        }
    }
}
