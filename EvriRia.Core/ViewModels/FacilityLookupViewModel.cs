/*
 * Loads the facilities of the customer held in session data, lists them for selection and
 * broadcasts the user's choice. Start triggers the asynchronous load, which appends results to
 * Facilities and preselects the first one. ItemSelectedCommand then sends a FacilitySelected
 * message carrying the chosen item and closes the screen.
 */
using System;
using MvvmCross.Core.ViewModels;
using EvriRia.Core.Models;
using System.Collections.ObjectModel;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using System.Windows.Input;
using EvriRia.Core.Messages;
using System.Collections.Generic;
using EvriRia.Core.Services;
namespace EvriRia.Core.ViewModels
{
	public class FacilityLookupViewModel : BaseViewModel
	{
        private ObservableCollection<ValueDescription> _facilities = new ObservableCollection<ValueDescription>();
        private ValueDescription _selectedfacility;
        private MvxCommand<ValueDescription> _itemSelectedCommand;
        #region Public Properties
        public ObservableCollection<ValueDescription> Facilities
        {
            get { return _facilities; }
            set
            {
                _facilities = value;
                // The notification is posted through the main-thread dispatcher, so replacing the
                // collection from a background continuation still updates bindings on the UI
                // thread.
                Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(() => { RaisePropertyChanged(() => Facilities); });
            }
        }

        public ValueDescription SelectedFacility
        {
            get { return _selectedfacility; }
            set
            {
                _selectedfacility = value;
                RaisePropertyChanged(()=> SelectedFacility);
            }
        }

        public ICommand ItemSelectedCommand
        {
            get
            {
                _itemSelectedCommand = _itemSelectedCommand ?? new MvxCommand<ValueDescription>(OnFacilitySelected);
                return _itemSelectedCommand;
            }
        }

        #endregion
        public override void Start()
        {
            LoadFacilityData();
        }

        /// <summary>
        /// Callers cannot await this async void method, so every exception is caught here and
        /// reported instead of escaping.
        /// </summary>
        private async void LoadFacilityData()
        {
            var customer = (Customer)Usercontext.GetSessionData(Config.Selectedcustomerkey);
            // With no selected customer in session, the load is skipped and IsBusy is never set.
            if (customer == null)
                return;
            IsBusy = true;
            try
            {
                List<ValueDescription> facility = await Auditservice.PopulateCustomerFacility(Usercontext.LoginStatus.User.UserId, customer.CustId);
                IsBusy = false;
                if (facility == null)
                    return;

                if (facility.Count > 0)
                {
                    // Items are added to whatever the collection already holds; nothing is cleared
                    // first.
                    foreach (var faclilities in facility)
                    {
                        Facilities.Add(faclilities);
                    }
                    // A facility is preselected only when the list is non-empty.
                    SelectedFacility = Facilities[0];
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                ReportError(ex);
            }
        }

        private void OnFacilitySelected(ValueDescription facility)
        {
            // The message goes out before Close, with an empty string as its second argument and
            // the facility as payload.
            SendMessage(MessageType.FacilitySelected, "", facility);
            Close(this);
        }
    }
}
