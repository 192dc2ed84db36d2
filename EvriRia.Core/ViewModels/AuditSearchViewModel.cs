/*
 * Search form for audits on a single day. The bound properties are combined with the current user,
 * customer and facility into a Filter, which is sent to the audit service. A non-empty result list
 * is passed on to AuditSearchResultViewModel, and an empty one produces an alert.
 */
using System;
using System.Globalization;
using System.Windows.Input;
using EvriRia.Core.Models;
using EvriRia.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Ralvavex.RenroZo.Audit.Model;

namespace EvriRia.Core.ViewModels
{
    public class AuditSearchViewModel : BaseViewModel
    {
        private string _auditref;

        public string AuditRef
        {
            get { return _auditref; }
            set
            {
                _auditref = value;
                RaisePropertyChanged(() => AuditRef);
            }
        }

        /// <summary>
        /// Defaults to today at midnight, so an untouched form searches the current day.
        /// </summary>
        private DateTime _auditdate = DateTime.Today;

        public DateTime AuditDate
        {
            get { return _auditdate; }
            set
            {
                _auditdate = value;
                RaisePropertyChanged(() => AuditDate);
            }
        }

        private bool _failed;

        public bool Failed
        {
            get { return _failed; }
            set
            {
                _failed = value;
                RaisePropertyChanged(() => Failed);
            }
        }

        private bool _salted;

        public bool Salted
        {
            get { return _salted; }
            set
            {
                _salted = value;
                RaisePropertyChanged(() => Salted);
            }
        }

        private bool _asleaderonly;

        public bool AsLeaderOnly
        {
            get { return _asleaderonly; }
            set
            {
                _asleaderonly = value;
                RaisePropertyChanged(() => AsLeaderOnly);
            }
        }

        private MvxCommand _searchcommand;

        public ICommand SearchCommand
        {
            get
            {
                _searchcommand = _searchcommand ?? new MvxCommand(Search);
                return _searchcommand;

            }
        }

        private void Search()
        {
            if (!Usercontext.IsLoggedIn())
            {
                ShowViewModel<LoginViewModel>();
            }
            // Both the current customer and facility must be set; otherwise only a warning is
            // logged and no search is sent.
            if (Usercontext.CurrentCustomer == null || Usercontext.CurrentFacility.Value == null)
            {
                IsBusy = false;
                Mvx.Warning("SearchViewModel:Default customer and Facility has to be setup first");
                return;
            }
            IsBusy = true;
            // StartDate and EndDate are the same value, built from year/month/day, 24-hour time
            // and an AM/PM marker in the invariant culture. At midnight the time part is
            // "00:00:00AM". Result is "F" when Failed is set and an empty string otherwise.
            var filter = new Filter
            {
                AuditNumber = AuditRef,
                UserId = Usercontext.LoginStatus.User.UserId,
                CustId = Usercontext.CurrentCustomer.CustId,
                Facility = Usercontext.CurrentFacility.Value,
                StartDate = AuditDate.ToString("yyyy/MM/dd HH:mm:sstt", CultureInfo.InvariantCulture),
                EndDate = AuditDate.ToString("yyyy/MM/dd HH:mm:sstt", CultureInfo.InvariantCulture),
                Salted = Salted,
                FetchOnlyAsLeader = AsLeaderOnly,
                Result = Failed ? "F" : ""
            };
            try
            {
                // The continuation runs off the UI thread. A faulted search passes its
                // AggregateException to ReportError, and response.Result.Result is the list inside
                // the service response.
                Auditservice.Search(filter).ContinueWith(response =>
                {
                    IsBusy = false;
                    if (response.IsFaulted)
                    {
                        ReportError(response.Exception);
                        return;
                    }
                    var results = response.Result.Result;
                    if (results?.Count > 0)
                    {
                        var par = new AuditEventParam { Param = results };

                        // The list is serialized into the navigation parameter and read back by
                        // AuditSearchResultViewModel.RealInit.
                        ShowViewModel<AuditSearchResultViewModel>(par);
                    }
                    else
                    {
                        Alert(this, "No Audits found for the search");
                    }
                });
            }
            catch (Exception ex)
            {
                // Only exceptions thrown while starting the search land here; failures inside the
                // task are handled by the IsFaulted check above.
                ReportError(ex);
            }
        }
    }
}
