using EvriRia.Core.Services;
using EvriRia.Core.ViewModels;
using MvvmCross.Platform;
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
                Assert.Equal(new[] { "Inventory", "Safety", "New Hire" }, main.categoryData.ConvertAll(c => c.AuditCategoryName));
                Assert.True(Mvx.Resolve<IUserContextService>().IsLoggedIn());
            }
        }
    }
}
