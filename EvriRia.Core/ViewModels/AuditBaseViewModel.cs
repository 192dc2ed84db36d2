/*
 * Shared base for the audit screens. On construction each instance resolves the audit and
 * user-context services from the MvvmCross container and subscribes to AuditEventMessage on the
 * main thread. A dashboard-reload message marks the instance killable. An invalid-session message
 * sends the user to the login screen, but only once and only after a successful login. Subclasses
 * publish such messages through SendMessage, pass JSON-wrapped parameters through
 * ShowViewModel(object), and use ReportError to log a failure and fall back to login. The static
 * fields are shared by every instance.
 */
using System;
using System.Collections.Generic;
using Chance.MvvmCross.Plugins.UserInteraction;
using EvriRia.Core.Messages;
using EvriRia.Core.Models;
using EvriRia.Core.Services;
using EShyMedia.MvvmCross.Plugins.DeviceInfo;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Messenger;
using Ralvavex.RenroZo.Audit.Model;
using Ralvavex.RenroZo.UserManagement.Model;
using Newtonsoft.Json;

namespace EvriRia.Core.ViewModels
{
    public abstract class AuditBaseViewModel : MvxViewModel, ILoadble
    {
        public static EventHandler<bool> OnCountChnaged { get; set; }

        public MvxSubscriptionToken Token { get; private set; }

        protected readonly IAuditService Auditservice;
        protected readonly IUserContextService Usercontext;

        protected AuditBaseViewModel()
        {
            // Both services are resolved here, so their container registrations must exist before
            // any subclass is created.
            Auditservice = Mvx.Resolve<IAuditService>();
            Usercontext = Mvx.Resolve<IUserContextService>();
            InitMessenger();
        }

        private bool _isloaded, _killme;
        private IMvxMessenger _messenger;
        private bool _isbusy;

        public static int TokenExpiryInSecds = 900;
        public static int BadgeCount = 0;
        public static List<Filter> BadgeFilter = new List<Filter>();

        protected static bool IsLoginSuccess = false;



        private void InitMessenger()
        {
            _messenger = Mvx.Resolve<IMvxMessenger>();
            // The subscription is weak, so the token is kept on the instance; if it were dropped,
            // the handler could be collected and messages would stop arriving.
            Token = _messenger.SubscribeOnMainThread<AuditEventMessage>(OnMessage, MvxReference.Weak);
        }

        private void OnMessage(AuditEventMessage obj)
        {
            if (obj.MessageType == MessageType.ReloadDashboard)
            {
                KillMe(true);
            }
            // InvalidSessionAlreadyNotified is static, so only the first invalid-session message
            // across all open view models navigates. IsLoginSuccess keeps this from redirecting
            // before anyone has logged in.
            if (obj.MessageType == MessageType.InvalidSession && !InvalidSessionAlreadyNotified && IsLoginSuccess)
            {
                InvalidSessionAlreadyNotified = true;
                ShowViewModel<LoginViewModel>();
            }
        }

        /// <summary>
        /// Shared by every instance; once set to true, all instances ignore later invalid-session
        /// messages.
        /// </summary>
        protected static bool InvalidSessionAlreadyNotified = false;


        public bool IsBusy
        {
            get { return _isbusy; }
            set
            {
                _isbusy = value;
                RaisePropertyChanged(() => IsBusy);

            }
        }

        protected static void Alert(AuditBaseViewModel instance, string errormsg)
        {
            // Shows a modal alert with an empty title and a single OK button.
            Mvx.Resolve<IUserInteraction>().Alert(message: errormsg, title: "", okText: "OK");
        }

        /// <summary>
        /// Any failure while building or logging the report, such as a missing LoginStatus, is
        /// swallowed by the catch below, which only clears IsBusy.
        /// </summary>
        protected void ReportError(Exception error)
        {
            try
            {
                var deviceinfo = Mvx.Resolve<IMvxDeviceInfo>().GetDeviceInfo();
                // TimeZoneOffSet keeps only whole hours, so an offset of +5:30 is stored as 5.
                // ExceptionDetails prefers the inner exception, so a faulted task's
                // AggregateException is reported through its wrapped cause.
                var ex = new CustomException
                {
                    ExceptionDateTime = DateTime.Now.ToString(),
                    TimeZoneOffSet = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).Hours,
                    IsClientSide = true,
                    BrowserVersion = "Mobile App",
                    UserId = Usercontext.LoginStatus.User.UserId,
                    StackTrace = error.StackTrace,
                    ExceptionDetails = (error.InnerException ?? error).ToString(),
                    ReferenceNumber = Guid.NewGuid().ToString(),
                    UserAgent = deviceinfo.DeviceName + deviceinfo.DeviceType + deviceinfo.SoftwareVersion
                };
                Auditservice.LogError(ex);
                IsBusy = false;
                // The message quotes the same GUID that was just logged, so a user's report can be
                // matched to the stored record.
                var msg = "Ooops!!!! Something went wrong. Report the error id '" + ex.ReferenceNumber + "' if you you experience this error again.";
                Mvx.Resolve<IErrorReporter>().ReportError(msg); 
                ShowViewModel<LoginViewModel>();

            }
            catch (Exception)
            {
                IsBusy = false;

            }
        }

        protected void SendMessage(MessageType type, string message = "", object messagedata = null)
        {
            var messenger = Mvx.Resolve<IMvxMessenger>();
            // Every subscribed view model, including the sender, receives this on the main thread.
            messenger.Publish(new AuditEventMessage(this, type, message, messagedata));
        }

        /// <summary>
        /// MvvmCross matches dictionary keys to Init parameter names. The value is sent as JSON
        /// under the key "parameter", which BaseViewModel&lt;TInit&gt;.Init(string parameter) and
        /// AuditViewModel.Init(string parameter) read back. For example, an AuditEventParam becomes
        /// one JSON string at that key.
        /// </summary>
        protected void ShowViewModel<TViewModel>(object parameter)
            where TViewModel : IMvxViewModel
        {
            var serializedparam = Mvx.Resolve<IMvxJsonConverter>().SerializeObject(parameter);
            var parametersDictionary = new Dictionary<string, string>();
            parametersDictionary.Add(ParameterName, serializedparam);
            base.ShowViewModel<TViewModel>(parametersDictionary);
        }

        /// <summary>
        /// Must stay equal to the name of the receiving Init method's string parameter, or the
        /// target gets no value.
        /// </summary>
        private const string ParameterName = "parameter";

        public void IsLoaded(bool isLoaded)
        {
            _isloaded = isLoaded;
        }

        public void KillMe(bool killme)
        {
            _killme = killme;
        }

        /// <summary>
        /// True once KillMe(true) has run, which includes the case where a ReloadDashboard message
        /// arrives.
        /// </summary>
        public bool Killable
        {
            get { return _killme; }
        }
    }
}
