/*
 * Checks that starting a PhoneSession shows the main view and registers the core services with
 * MvvmCross, each interface resolving to its concrete class and one object serving as both error
 * reporter and error source.
 */
using EvriRia.Core;
using EvriRia.Core.Services;
using EvriRia.Core.ViewModels;
using MvvmCross.Platform;
using Xunit;

namespace EvriRia.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartRegistersTheServicesAndShowsMainViewModel()
        {
            using (var phone = new PhoneSession())
            {
                phone.Shown<MainViewModel>();
                Assert.Contains("Shown: MainViewModel", phone.Said);
                Assert.IsType<AuditService>(Mvx.Resolve<IAuditService>());
                Assert.IsType<UserContextService>(Mvx.Resolve<IUserContextService>());
                Assert.IsType<HttpService>(Mvx.Resolve<IHttpService>());
                Assert.Same(Mvx.Resolve<IErrorReporter>(), Mvx.Resolve<IErrorSource>());
            }
        }
    }
}
