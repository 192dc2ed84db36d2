using System.Linq;
using EvriRia.Core.Messages;
using EvriRia.Core.Services;
using EvriRia.Core.ViewModels;
using EvriRia.ServerStub;
using Microsoft.Extensions.DependencyInjection;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Xunit;

namespace EvriRia.Tests
{
    public class LoginTests
    {
        [Fact]
        public void LoginShowsMainViewModelWithTheUserAndThePreferredCustomerAndFacility()
        {
            using (var phone = new PhoneSession())
            {
                var main = phone.Login();
                Assert.Equal("Smith,John", main.User);
                Assert.Equal("Acme Foods", main.Customer);
                Assert.Equal("DAL1", main.Facility);
                Assert.Equal(new[] { "Inventory", "Safety", "New Hire" }, main.categoryData.Select(c => c.AuditCategoryName));
                Assert.True(Mvx.Resolve<IUserContextService>().IsLoggedIn());
            }
        }

        [Theory]
        [InlineData("jsmith", "wrong", "Unable to login into Audit App. Check your credentials entered or network connectivity")]
        [InlineData("", "", "Unable to login into Audit App. Check your credentials entered or network connectivity")]
        [InlineData("mjones", "pass123", "You are not authorized to Audit App")]
        public void RefusedLoginsGiveTheErrorAndTheAlert(string user, string password, string error)
        {
            using (var phone = new PhoneSession())
            {
                var login = phone.TryLogin(user, password);
                PhoneSession.Wait(() => login.LoginError, "the login error");
                Assert.Equal(error, login.LoginError);
                // The alert drops the space after "App." that LoginError keeps, so the expected
                // alert text is rebuilt with Replace.
                Assert.Contains("Alert: " + error.Replace("App. Check", "App.Check"), phone.Said);
                Assert.IsType<LoginViewModel>(phone.Presenter.Current);
            }
        }

        [Fact]
        public void RememberMeKeepsTheCredentialsUntilUnchecked()
        {
            using (var phone = new PhoneSession())
            {
                // Remember keeps the credentials for the next login screen.
                phone.TryLogin("jsmith", "audit123", remember: true);
                phone.Shown<MainViewModel>();
                var filled = phone.Show<LoginViewModel>();
                Assert.Equal(("jsmith", "audit123", true), (filled.User, filled.Password, filled.IsChecked));

                // Logging in unchecked clears them, so the next screen has null fields rather than
                // empty strings.
                phone.TryLogin("jsmith", "audit123", remember: false);
                phone.Shown<MainViewModel>();
                var empty = phone.Show<LoginViewModel>();
                Assert.Equal((null, null, false), (empty.User, empty.Password, empty.IsChecked));
            }
        }

        [Theory]
        [InlineData(null)]
        [InlineData(MessageType.SignOut)]
        [InlineData(MessageType.SessionTimeoutOk)]
        public void SignOutClearsTheUserContextAndShowsLogin(MessageType? message)
        {
            using (var phone = new PhoneSession())
            {
                var main = phone.Login();
                // null signs out through Signout and the other cases publish the message instead.
                // Every case must end on the login screen with no user and no customer.
                if (message == null)
                    main.Signout();
                else
                    Mvx.Resolve<IMvxMessenger>().Publish(new AuditEventMessage(this, message.Value, ""));
                phone.Shown<LoginViewModel>();
                var context = Mvx.Resolve<IUserContextService>();
                Assert.False(context.IsLoggedIn());
                Assert.Null(context.CurrentCustomer);
            }
        }

        [Fact]
        public void ARefusedTokenShowsLoginWithTheTimeoutNoticeOnce()
        {
            using (var phone = new PhoneSession())
            {
                phone.Login();
                // An unknown token makes the stub refuse the next request.
                Mvx.Resolve<IHttpService>().DefaultHeader["Token"] = "expired";
                phone.Show<AuditSearchViewModel>().SearchCommand.Execute(null);
                phone.Shown<LoginViewModel>();
                phone.WaitFor("Your Session Has Timed Out");
                // Counting lines shows the notice appears once, not once per refused call. The
                // text has no space after "Out.".
                Assert.Single(phone.Said.Split((char)10), l => l.Contains("Your Session Has Timed Out.Please Login Again"));
            }
        }

        [Fact]
        public void AnErrorAfterLoginIsLoggedReportedAndShowsLogin()
        {
            using (var phone = new PhoneSession())
            {
                phone.Login();
                // With the server stopped, the facility lookup fails after login. The error is
                // reported with an id and the login screen is shown.
                phone.Server.StopAsync().Wait();
                phone.Show<FacilityLookupViewModel>();
                phone.Shown<LoginViewModel>();
                phone.WaitFor("Error: Ooops!!!! Something went wrong. Report the error id '");
            }
        }
    }
}
