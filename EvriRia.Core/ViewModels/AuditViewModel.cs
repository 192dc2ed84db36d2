/*
 * Lists the active templates of one audit category. Init reads the category id from a JSON-wrapped
 * AuditEventParam. Start takes the dashboard list cached in the session under
 * Config.Customertemplates, or fetches it from the audit service for the range from yesterday to
 * today and caches it. Either way, AddToCollection filters the list and publishes it through
 * AvailableTemplates.
 */
using EvriRia.Core.Services;
using Ralvavex.RenroZo.Audit.Model;

namespace EvriRia.Core.ViewModels
{
    using System.Collections.Generic;
    using MvvmCross.Platform;
    using MvvmCross.Platform.Platform;
    using MvvmCross.Plugins.Messenger;
    using Models;
    using Newtonsoft.Json;
    using System.Collections.ObjectModel;
    using System;
    using System.Globalization;

    public class AuditViewModel : BaseViewModel
    {
        private AllTemplatesViewModel _templatesall;

        private int _categoryid;

        protected  List<Dashboard> Dashboard = new List<Dashboard>();

        private IMvxMessenger _messenger;
        private MvxSubscriptionToken _token;
        public AllTemplatesViewModel AvailableTemplates
        {
            get
            {
                // Created lazily on first access, so AddToCollection always has an instance to
                // assign to.
                return _templatesall ?? (_templatesall = new AllTemplatesViewModel());
            }
        }

        public void Init(string parameter)
        {
            var param = Mvx.Resolve<IMvxJsonConverter>().DeserializeObject<AuditEventParam>(parameter);
            // Param's string form must parse as an integer. For example, Param 3 gives "3" and
            // then 3, while non-numeric text makes int.Parse throw a FormatException.
            _categoryid = int.Parse(param.Param.ToString());
        }

        public override void Start()
        {
            base.Start();
            // The session value is cast to List<Dashboard>. An empty cached list counts as missing
            // and triggers a fresh fetch.
            var response = (List<Dashboard>)Usercontext.GetSessionData(Config.Customertemplates);
            if (response != null && response.Count > 0)
            {
                AddToCollection(response);
            }
            else
            {
                GetData();
            }
        }

        private async void GetData()
        {
            if (Usercontext.CurrentCustomer == null || Usercontext.CurrentFacility.Value == null)
            {
                IsBusy = false;
                Mvx.Warning("AuditViewModel:Default customer and Facility has to be setup first");
                return;
            }
            Ralvavex.RenroZo.Audit.Model.Filter filter = new Filter
            {
                CustId = Usercontext.CurrentCustomer.CustId,
                Facility = Usercontext.CurrentFacility.Value,
                StartDate = DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture),
                EndDate = DateTime.Now.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture)
            };
            try
            {
                // Awaiting the continuation means an exception thrown inside it, such as reading
                // the result of a faulted fetch, is rethrown here and handled by the catch below.
                await Auditservice.GetDashBoard(filter).ContinueWith(result =>
                {
                    if (result?.Result == null)
                    {
                        return;
                    }
                    var response = result.Result;
                    // The unfiltered list is cached, so other categories can later be filtered
                    // from it without a new fetch.
                    Usercontext.SetSessionData(Config.Customertemplates, response);
                    AddToCollection(response);
                });
            }
            catch (Exception ex)
            {
                ReportError(ex);
            }
        }

        private void AddToCollection(List<Dashboard> alltemplates)
        {
            var response = new ObservableCollection<Dashboard>();
            foreach (var dashboard in alltemplates)
            {
                // A template is listed only if it is active and belongs to the category passed to
                // Init.
                if (dashboard.IsTemplateActive && _categoryid == dashboard.AuditCategoryId)
                    response.Add(dashboard);
            }
            // Replaces the whole collection rather than adding to it, so earlier results do not
            // accumulate.
            AvailableTemplates.Templates = response;
        }
    }
}
