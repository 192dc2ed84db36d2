/*
 * Shows the list of dashboards. When an item is picked, the badge user is cleared and the app
 * navigates to the audit event screen, passing the chosen dashboard.
 */
using Ralvavex.RenroZo.Audit.Model;
using MvvmCross.Platform;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using System.Net.Http;
using Newtonsoft.Json;
using MvvmCross.Platform.Core;
using System.Collections.ObjectModel;
using EvriRia.Core.Services;

namespace EvriRia.Core.ViewModels
{
    public class AllTemplatesViewModel : BaseViewModel
    {
        ObservableCollection<Dashboard> _alltemplates;
        public ObservableCollection<Dashboard> Templates {
            get { return _alltemplates; }
            set
            {
                _alltemplates = value;
                // Change notification is sent through the main-thread dispatcher, so Templates can
                // be replaced from any thread while bindings update on the UI thread.
                Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(() => RaisePropertyChanged(() => Templates));
            }
        }

        MvxCommand<Dashboard> _itemSelectedCommand;
        public ICommand ItemSelectedCommand
        {
            get
            {
                // The command is built on the first get and reused on later gets.
                _itemSelectedCommand = _itemSelectedCommand ?? new MvxCommand<Dashboard>(DoAudit);
                return _itemSelectedCommand;
            }
        }

        private void DoAudit(Dashboard item)
        {
            Services.Config.BadgeUser = string.Empty;
            var param = new Models.AuditEventParam { Param = item };
            ShowViewModel<AuditEventViewModel>(param);
        }
    }
}
