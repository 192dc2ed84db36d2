/*
 * Lets the user pick one of their customers, with a case-insensitive substring filter on the name.
 * The selection is stored in session data, broadcast as a CustomerSelected message, and the screen
 * then closes itself.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using EvriRia.Core.Messages;
using EvriRia.Core.Models;
using EvriRia.Core.Services;
using EvriRia.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace EvriRia.Core.ViewModels
{
    public class CustomerLookupViewModel : BaseViewModel
    {
        private ObservableCollection<Customer> _customerlist = new ObservableCollection<Customer>();

        private ObservableCollection<Customer> _customers = new ObservableCollection<Customer>();

        private string _searchtext = string.Empty;

        private MvxCommand<EvriRia.Core.Models.Customer> _itemSelectedCommand;

        public override void Start()
        {
            if (!Usercontext.IsLoggedIn())
            {
                ShowViewModel<LoginViewModel>();
            }
            IsBusy = true;
            // SearchText is empty at this point, so Customers returns the backing collection and
            // the adds go into _customers.
            foreach (var customer in Usercontext.UserCustomers)
            {
                Customers.Add(customer);
            }
            IsBusy = false;
        }

        public ObservableCollection<Customer> Customers
        {
            get
            {
                // While a filter is set, each read returns a new collection. For example, "ab"
                // matches "Abc Ltd". Items added to that returned collection do not reach
                // _customers.
                if (!string.IsNullOrEmpty(SearchText))
                {

                    return new ObservableCollection<Customer>(_customers.Where(x => x.Name.ToUpper().Contains(
                        SearchText.ToUpper())));
                }
                return _customers;
            }
            set
            {
                _customers = value;
                Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(delegate
                {
                    RaisePropertyChanged(() => Customers);
                });
            }
        }

        public string SearchText
        {
            get { return _searchtext; }
            set
            {
                _searchtext = value;
                // Raises the change for Customers rather than for SearchText, so the bound list
                // re-reads the filtered result.
                RaisePropertyChanged(() => Customers);
            }
        }

        public ICommand ItemSelectedCommand
        {
            get
            {
                _itemSelectedCommand = _itemSelectedCommand ?? new MvxCommand<Customer>(OnCustomerSelected);
                return _itemSelectedCommand;
            }
        }

        private void OnCustomerSelected(Models.Customer customer)
        {
            // The customer is stored in the session before the message is sent, so any listener
            // that reads the session sees the new selection.
            Usercontext.SetSessionData(Config.Selectedcustomerkey, customer);
            SendMessage(MessageType.CustomerSelected, "", customer);
            Close(this);
        }
    }
}
