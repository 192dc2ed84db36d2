/*
 * Shows the audits returned by a search and opens one when it is tapped. RealInit receives the
 * result rows wrapped in an AuditEventParam and fills Items from them. A selected row is first
 * checked with CanAccess. In the survey category, the screen opens straight from the row's
 * template data, unless the row's status is completed. Otherwise the full audit event is fetched,
 * and for non-survey categories each of its type fields' IsIncluded flags is copied onto the
 * matching visibility flag of every detail before AuditEventViewModel is shown.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using EvriRia.Core.Models;
using EvriRia.Core.Services;
using EvriRia.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Platform;
using Ralvavex.RenroZo.Audit.Model;

namespace EvriRia.Core.ViewModels
{
    public class AuditSearchResultViewModel : BaseViewModel<AuditEventParam>
    {
        private ObservableCollection<Filter> _items = new ObservableCollection<Filter>();

        private MvxCommand<Filter> _itemSelectedCommand;

        /// <summary>
        /// Called by BaseViewModel&lt;TInit&gt;.Init after the JSON parameter is deserialized. A
        /// null parameter leaves the list empty.
        /// </summary>
        protected override void RealInit(AuditEventParam param)
        {
            IsBusy = true;
            if (param == null)
            {
                IsBusy = false;
                return;
            }
            // Param comes back as a general object after the JSON round trip, so its string form
            // is parsed again as a list of Filter rows.
            var input = param.Param.ToString();
            var rsp = Mvx.Resolve<IMvxJsonConverter>().DeserializeObject<System.Collections.Generic.List<Filter>>(input);
            // Clearing and refilling the existing collection avoids duplicate rows on a repeated
            // init and raises collection-change notifications instead of replacing Items.
            Items.Clear();
            foreach (var filter in rsp)
            {
                Items.Add(filter);
            }
            IsBusy = false;
        }

        public ObservableCollection<Filter> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                // The change notification goes through the main-thread dispatcher because the
                // setter may run off the UI thread.
                Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(delegate
                {
                    RaisePropertyChanged(() => Items);
                });
            }
        }

        public ICommand ItemSelectedCommand
        {
            get
            {
                // Created once on first access and reused afterwards.
                _itemSelectedCommand = _itemSelectedCommand ?? new MvxCommand<Filter>(GotoAuditEventView);
                return _itemSelectedCommand;
            }
        }

        private void GotoAuditEventView(Filter item)
        {
            // Ignore the Audit Selection if the Auditor do not have access to the view the audit
            if (item.CanAccess == 0)
            {
                Alert(this, "You are not authorized to view this Audit.");
                return;
            }
            IsBusy = true;

            // The branch depends on the globally configured category name, not on anything in the
            // row.
            if (Config.CategoryTypenName.Equals("Survey"))
            {
                IsBusy = false;
                // Carries only template and task identifiers taken from the row, so this path
                // needs no service call.
                var dash = new Dashboard
                {
                    TemplateId = item.TemplateId,
                    TemplateName = item.TemplateName,
                    AuditTypeId = item.AuditId,
                    SurveyTaskId = item.SurveyTaskId
                };
                // These are stored in the global Config so the next screen can read them;
                // BadgeUserId receives the row's Status value.
                Config.BadgeUser = item.Auditee;
                Config.BadgeUserId = item.Status;

                // The comparison ignores case, so "Completed" also takes this path and fetches the
                // recorded event.
                if (item.Status.ToLower() == "completed")
                {
                    // The continuation runs on a thread-pool thread. If the fetch returns null,
                    // the busy flag is cleared and the user stays on this screen with no message.
                    Auditservice.GetAuditEvent(item.AuditId).ContinueWith(response =>
                    {
                        IsBusy = false;
                        if (response?.Result == null)
                        {
                            return;
                        }
                        var result = response.Result;
                        var param = new AuditEventParam {Param = result};
                        ShowViewModel<AuditEventViewModel>(param);
                    });
                    return;
                }
                var dashAuditEventParam = new AuditEventParam { Param = dash };
                ShowViewModel<AuditEventViewModel>(dashAuditEventParam);
            }
            else
            {
                Auditservice.GetAuditEvent(item.AuditId).ContinueWith(response =>
                {
                    IsBusy = false;
                    if (response?.Result == null)
                    {
                        return;
                    }
                    var result = response.Result;
                    // Each field name below maps to exactly one visibility flag, which is applied
                    // to every detail. For example, a field "SSCC" with IsIncluded false hides
                    // SSCC on all detail rows. Unknown names are ignored, and a repeated name wins
                    // with its last occurrence.
                    if (result?.Type.Fields != null)
                    {
                        foreach (var field in result.Type.Fields)
                        {
                            if (field.Name == "LicensePlate")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsLicensePlateVisible = field.IsIncluded;
                                }
                            }
                            if (field.Name == "Material")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsMaterialVisible = field.IsIncluded;
                                }
                            }
                            if (field.Name == "Wave")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsWaveNumberVisible = field.IsIncluded;
                                }
                            }
                            if (field.Name == "MaterialDesc")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsMaterialDescVisible = field.IsIncluded;
                                }
                            }
                            if (field.Name == "OrderNumber")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsOrderNumberVisible = field.IsIncluded;
                                }
                            }
                            if (field.Name == "Location")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsLocationVisible = field.IsIncluded;
                                }
                            }
                            if (field.Name == "ExpectedQty")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsExpectedQtyVisible = field.IsIncluded;
                                }
                            }
                            if (field.Name == "ExpectedCartonType")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsExpectedCartonTypeVisible = field.IsIncluded;
                                }
                            }
                            if (field.Name == "ActualCartonType")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsActualCartonTypeVisible = field.IsIncluded;
                                }
                            }
                            if (field.Name == "ExpectedWeight")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsExpectedWeightVisible = field.IsIncluded;
                                }
                            }
                            if (field.Name == "ActualWeight")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsActualWeightVisible = field.IsIncluded;
                                }
                            }
                            if (field.Name == "SSCC")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsSSCCVisible = field.IsIncluded;
                                }
                            }
                            if (field.Name == "LotNumber")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsLotNumberVisible = field.IsIncluded;
                                }
                            }
                            if (field.Name == "HAWB")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsHAWBVisible = field.IsIncluded;
                                }
                            }
                            if (field.Name == "UOM")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsUOMVisible = field.IsIncluded;
                                }
                            }
                            if (field.Name == "ActualQty")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsActualQtyVisible = field.IsIncluded;
                                }
                            }
                            if (field.Name == "KitNumber")
                            {
                                foreach (var detail1 in result.Details)
                                {
                                    detail1.IsKitNumberVisible = field.IsIncluded;
                                }
                            }
                        }
                    }
                    // Reached even when the type has no field list, in which case the details keep
                    // their existing visibility flags.
                    var par = new AuditEventParam {Param = result};
                    ShowViewModel<AuditEventViewModel>(par);
                });
            }
        }
    }
}
