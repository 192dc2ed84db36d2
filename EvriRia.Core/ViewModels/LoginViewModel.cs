/*
 * Handles sign-in: it prefills remembered credentials, authenticates through the user context and
 * checks that the user belongs to the audit app access group. It then loads categories and
 * navigates to MainViewModel. The remembered username and password live in Helpers.Settings and
 * are rewritten on every login attempt according to IsChecked. Session timeout state is shared
 * through static flags on AuditBaseViewModel; the constructor reads and resets these flags, and a
 * successful login sets them.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Ralvavex.RenroZo.UserManagement.Model.User;

namespace EvriRia.Core.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        #region Private Fields
        private string _user;
        private string _password;
        private MvxCommand _credential;
        private string _loginerror;
        /// <summary>
        /// The access group id that a user's access levels must contain for login to proceed.
        /// </summary>
        readonly int AUDITAPPACCESSGROUPID = 7;
        private bool _isChecked;
        #endregion

        public LoginViewModel()
        {
            // The timeout notice shows only once, because the flag is cleared right after the
            // alert and the login-success flag is reset.
            if (AuditBaseViewModel.InvalidSessionAlreadyNotified)
            {
                AuditBaseViewModel.Alert(this, "Your Session Has Timed Out.Please Login Again");
                AuditBaseViewModel.IsLoginSuccess = false;
                AuditBaseViewModel.InvalidSessionAlreadyNotified = false;
            }
            if (!string.IsNullOrEmpty(Helpers.Settings.UserName))
            {
                User = Helpers.Settings.UserName;
            }
            // Remember-me is inferred from whether a password is stored, not from a separate
            // setting.
            if (!string.IsNullOrEmpty(Helpers.Settings.Password))
            {
                IsChecked = true;
                Password = Helpers.Settings.Password;
            }
            else
            {
                IsChecked = false;
            }
        }

        #region Public Properties
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                RaisePropertyChanged(() => IsChecked);
            }
        }
        public string User
        {
            get
            {
                return _user;
            }
            set
            {
                _user = value;
                RaisePropertyChanged(() => User);
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        public System.Windows.Input.ICommand Login
        {
            get
            {
                _credential = _credential ?? new MvxCommand(DoLogin);
                return _credential;
            }
        }

        public string LoginError
        {
            get { return _loginerror; }
            private set
            {
                _loginerror = value;
                RaisePropertyChanged(() => LoginError);
            }
        }
        #endregion

        #region Methods
        private async void DoLogin()
        {
            if (Usercontext == null)
            {
                Mvx.Warning("_logincontext object is null");
                return;
            }

            IsBusy = true;
            // The username is trimmed for authentication but stored untrimmed in settings below;
            // the password is used exactly as entered.
            Credential cred = new Credential()
            {
                Username = User?.Trim(),
                Password = Password
            };            
            try
            {
                // Settings are written before authentication, so credentials are remembered or
                // cleared even when the login then fails.
                if(IsChecked)
                {
                    Helpers.Settings.UserName = User;
                    Helpers.Settings.Password = Password;
                }
                else
                {
                    Helpers.Settings.UserName = "";
                    Helpers.Settings.Password = "";
                }
                // A login counts as successful only when a status comes back and its Message is
                // empty.
                LoginStatus loginstatus = await Usercontext.Authenticate(cred);

                if (loginstatus != null && string.IsNullOrEmpty(loginstatus.Message))
                {

                    // Call Dashboard
                    
                    if (loginstatus.User?.UserAccessLevels.FindLast(x => x.AccessGroupId == AUDITAPPACCESSGROUPID) != null)
                    {
                        // This branch is reached only when some access level has
                        // AUDITAPPACCESSGROUPID; FindLast returns null otherwise, and a null User
                        // also falls to the not-authorized branch.
                        IsBusy = false;

                        AuditBaseViewModel.InvalidSessionAlreadyNotified = false;
                        AuditBaseViewModel.IsLoginSuccess = true;

                        // A reported expiry of 0 keeps the current TokenExpiryInSecds; any other
                        // value replaces it.
                        AuditBaseViewModel.TokenExpiryInSecds = string.IsNullOrEmpty(loginstatus.User.TokenExpiryInSeconds.ToString()) || loginstatus.User.TokenExpiryInSeconds == 0 ? AuditBaseViewModel.TokenExpiryInSecds : loginstatus.User.TokenExpiryInSeconds; 

                        // Categories of every type are loaded before navigation. MainViewModel is
                        // shown, with the login status as its parameter, only when a non-null
                        // result arrives; the categories are stored on the user context first.
                        await Auditservice.GetCategories(Usercontext.CurrentCustomer?.CustId, Usercontext.LoginStatus.User.UserId, "All").ContinueWith(result =>
                        {
                            if (result?.Result == null)
                                return;

                            Usercontext.CategoriesData = result.Result;

                            ShowViewModel<MainViewModel>(loginstatus);
                        });

                    }
                    else
                    {
                        IsBusy = false;
                        AuditBaseViewModel.Alert(this, "You are not authorized to Audit App");
                        LoginError = "You are not authorized to Audit App";
                    }                    
                }
                else
                {
                     IsBusy = false;
                     AuditBaseViewModel.Alert(this, "Unable to login into Audit App.Check your credentials entered or network connectivity");
                     LoginError = "Unable to login into Audit App. Check your credentials entered or network connectivity";
                }
            }
            catch (Exception ex)
            {
                // Errors from writing settings, authenticating or loading categories all end up
                // here.
                ReportError(ex);
            }
        }

        #endregion
    }
}
