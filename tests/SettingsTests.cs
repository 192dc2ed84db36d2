/*
 * Exercises the settings screen through a PhoneSession. The tests change the default customer and
 * facility through the lookup screens and save, filter the customer lookup by text, and check the
 * save paths that must change nothing. The lookups return to the same SettingsViewModel instance,
 * which is checked with Assert.Same before the selection is read back from it. A saved preference
 * is confirmed on the main view after the save and again after signing out and logging back in.
 * Refusals are checked against Said, the presenter's current view and the facility held by
 * IUserContextService.
 */
using System.Linq;
using EvriRia.ServerStub;
using Microsoft.Extensions.DependencyInjection;
using EvriRia.Core.Models;
using EvriRia.Core.Services;
using EvriRia.Core.ViewModels;
using MvvmCross.Platform;
using Xunit;

namespace EvriRia.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ChangingCustomerAndFacilityAndSavingStoresThePreference()
        {
            using (var phone = new PhoneSession())
            {
                phone.Login().ShowProfile();
                var settings = phone.Shown<SettingsViewModel>();
                Assert.Equal(("Acme Foods", "DAL1"), (settings.CurrentCustomer, settings.CurrentFacility));
                // The expected greeting has two spaces between first and last name, and Message2
                // puts the facility code in parentheses after the customer name.
                Assert.Equal("Hi,John  Smith", settings.Message1);
                Assert.Equal("Your default customer Acme Foods (DAL1)", settings.Message2);

                settings.OnCustChange.Execute(null);
                var customers = phone.Shown<CustomerLookupViewModel>();
                // The lookup must list exactly two customer IDs, in this order.
                Assert.Equal(new[] { "ACME", "GLOBEX" }, customers.Customers.Select(c => c.CustId));
                customers.ItemSelectedCommand.Execute(customers.Customers.Single(c => c.CustId == "GLOBEX"));
                // Picking a customer returns to the same settings instance, and the facility
                // selection is cleared to null with the change of customer.
                Assert.Same(settings, phone.Shown<SettingsViewModel>());
                Assert.Equal("GLOBEX", settings.SelectedCustomer.CustId);
                Assert.Null(settings.SelectedFacility);

                settings.FacilityChangeCommand.Execute(null);
                var facilities = phone.Shown<FacilityLookupViewModel>();
                // The test waits until the lookup has preselected a facility, then passes that
                // same item back as the choice.
                PhoneSession.Wait(() => facilities.SelectedFacility, "the facilities");
                Assert.Equal(new[] { "CHI1" }, facilities.Facilities.Select(f => f.Value));
                facilities.ItemSelectedCommand.Execute(facilities.SelectedFacility);
                phone.Shown<SettingsViewModel>();
                Assert.Equal("CHI1", settings.SelectedFacility.Value);

                // Saving moves to the main view and alerts, and the main view then shows the new
                // customer's single category.
                settings.OnSaveSetting.Execute(null);
                var main = phone.Shown<MainViewModel>();
                phone.WaitFor("Alert: Preference updated");
                Assert.Equal(("Globex Retail", "CHI1"), (main.Customer, main.Facility));
                Assert.Equal(new[] { "Shipping" }, main.categoryData.Select(c => c.AuditCategoryName));
                // Settings closes after the main view is shown, so its close message is polled for
                // rather than asserted at once.
                PhoneSession.Wait(() => phone.Said.Contains("Closed: SettingsViewModel"), "settings to close");

                // Signing out and logging in again must still show the new customer and facility,
                // so the preference survives the sign-out.
                main.Signout();
                var again = phone.Login();
                Assert.Equal(("Globex Retail", "CHI1"), (again.Customer, again.Facility));
            }
        }

        [Fact]
        public void SearchTextFiltersTheCustomersByName()
        {
            using (var phone = new PhoneSession())
            {
                phone.Login();
                var customers = phone.Show<CustomerLookupViewModel>();
                // Matching ignores case: lowercase input finds one customer name, and an empty
                // string brings both back.
                customers.SearchText = "acme";
                Assert.Equal(new[] { "Acme Foods" }, customers.Customers.Select(c => c.Name));
                customers.SearchText = "";
                Assert.Equal(2, customers.Customers.Count);
            }
        }

        [Fact]
        public void SavingWithoutAFacilityDoesNothing()
        {
            using (var phone = new PhoneSession())
            {
                phone.Login().ShowProfile();
                var settings = phone.Shown<SettingsViewModel>();
                // With no facility selected the save must do nothing; the fixed sleep gives any
                // stray save time to show up before the checks.
                settings.SelectedFacility = null;
                settings.OnSaveSetting.Execute(null);
                System.Threading.Thread.Sleep(300);
                Assert.DoesNotContain("Preference updated", phone.Said);
                Assert.Same(settings, phone.Presenter.Current);
                // The user context still holds the original facility, so nothing was stored.
                Assert.Equal("DAL1", Mvx.Resolve<IUserContextService>().CurrentFacility.Value);
            }
        }

        [Fact]
        public void ASaveThatFailsIsReportedAndNotShownAsUpdated()
        {
            using (var phone = new PhoneSession())
            {
                phone.Login().ShowProfile();
                var settings = phone.Shown<SettingsViewModel>();
                phone.Server.StopAsync().Wait();
                settings.OnSaveSetting.Execute(null);
                phone.WaitFor("Error: Ooops!!!! Something went wrong.");
                // The error must replace the success alert rather than appear alongside it.
                Assert.DoesNotContain("Preference updated", phone.Said);
            }
        }

        [Fact]
        public void ACustomerWithoutFacilitiesListsNoneAndIsNotLeftBusy()
        {
            using (var phone = new PhoneSession())
            {
                // The customer is seeded and added to the user's customer list before login, so
                // the lookup already includes it.
                var seed = phone.Server.Services.GetRequiredService<Seed>();
                seed.Customers.Add(new Customer { CustId = "INITECH", Name = "Initech", EnvironmentName = "SYNAPSE3", IsActive = true });
                seed.Users.Single(u => u.User.UserName == "jsmith").CustIds.Add("INITECH");
                phone.Login().ShowProfile();
                var settings = phone.Shown<SettingsViewModel>();
                settings.OnCustChange.Execute(null);
                var customers = phone.Shown<CustomerLookupViewModel>();
                customers.ItemSelectedCommand.Execute(customers.Customers.Single(c => c.CustId == "INITECH"));
                phone.Shown<SettingsViewModel>();
                settings.FacilityChangeCommand.Execute(null);
                var facilities = phone.Shown<FacilityLookupViewModel>();
                // Waiting for IsBusy to drop means a customer with no facilities must still end
                // the load, leaving an empty list.
                PhoneSession.Wait(() => !facilities.IsBusy, "the facilities to load");
                Assert.Empty(facilities.Facilities);
            }
        }
    }
}
