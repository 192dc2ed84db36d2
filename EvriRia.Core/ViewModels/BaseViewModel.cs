/*
 * Two bases for the concrete screens. BaseViewModel adds a SetProperty helper that notifies only
 * on real changes. BaseViewModel<TInit> turns MvvmCross's string Init into a typed RealInit by
 * deserializing the JSON that AuditBaseViewModel.ShowViewModel(object) produced.
 */
using EvriRia.Core.Messages;

namespace EvriRia.Core.ViewModels
{
    using System;
    using System.Linq.Expressions;
    using MvvmCross.Platform;
    using MvvmCross.Platform.Platform;
    using User = Ralvavex.RenroZo.UserManagement.Model.User;
    using Newtonsoft.Json;

    public abstract class BaseViewModel : AuditBaseViewModel
    {
        protected void SetProperty<T>(ref T backingStore, T value, Expression<Func<T>> property)
        {
            // Uses the static Equals(object, object), so two nulls count as equal; an equal value
            // raises no notification.
            if (Equals(backingStore, value))
            {
                return;
            }
            backingStore = value;
            RaisePropertyChanged(property);
        }
    }

    public abstract class BaseViewModel<TInit> : AuditBaseViewModel
    {

        protected abstract void RealInit(TInit parameter);

        public void Init(string parameter)
        {
            // The argument name "parameter" must match the key used by AuditBaseViewModel when
            // navigating here.
            var realparam = Mvx.Resolve<IMvxJsonConverter>().DeserializeObject<TInit>(parameter);
            RealInit(realparam);
        }

        private User.LoginStatus _logincontext;
        public User.LoginStatus LoginContext
        {
            get { return _logincontext; }
            protected set
            {
                _logincontext = value;
                RaisePropertyChanged(() => LoginContext);
            }
        }
    }
}
