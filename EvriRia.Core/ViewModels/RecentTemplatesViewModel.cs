/*
 * Holds the list of recently used templates for binding and opens the audit event screen for
 * whichever template is selected. Assigning the property replaces the whole collection and raises
 * its change notification on the main thread. Selection passes the chosen Dashboard item as the
 * navigation parameter.
 */
using System.Linq.Expressions;
using Ralvavex.RenroZo.Audit.Model;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using EvriRia.Core.Models;
using System.Collections.ObjectModel;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace EvriRia.Core.ViewModels
{
    public class RecentTemplatesViewModel : BaseViewModel
    {
        private ObservableCollection<Dashboard> _recenttemplates;
        public ObservableCollection<Dashboard> RecentTemplates
        {
            get
            {
                return _recenttemplates;
            }
            set
            {               
                _recenttemplates = value;
                 // The field is assigned immediately on the calling thread, but the notification
                 // is posted to the main thread, so the setter can be used from background
                 // continuations.
                 Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(() =>
                {
                    RaisePropertyChanged(() => RecentTemplates);
                });
            }
        }
        
        MvxCommand<Dashboard> _itemSelectedCommand;
        public ICommand ItemSelectedCommand
        {
            get
            {
                // Created on first read and reused afterwards.
                _itemSelectedCommand = _itemSelectedCommand ?? new MvxCommand<Dashboard>(DoAudit);
                return _itemSelectedCommand;
            }
        }

        private void DoAudit(Dashboard item)
        {
            // Wraps the selected item in AuditEventParam so the audit event view receives the
            // whole Dashboard entry.
            this.ShowViewModel<AuditEventViewModel>(new AuditEventParam { Param = item });
        }
    }
}
