/*
 * Sets up the MvvmCross container at startup. Services are registered by naming convention,
 * MainViewModel becomes the first screen, and audit, user-context and error objects are added as
 * singletons. Two static members are also shared across the app.
 */
using EvriRia.Core.Services;
using EvriRia.Core.ViewModels;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;

using Ralvavex.RenroZo.Audit.Model;

namespace EvriRia.Core
{
    public class App : MvxApplication
    {
        public static AuditEvent GlobalauditEv;
        /// <summary>
        /// ItemAcceptedMessage raises this shared publisher from its constructor, so any code
        /// subscribed to OnChange sees each accepted Detail.
        /// </summary>
        public static Pub Pub = new Pub();
        public override void Initialize()
        {
            CreatableTypes()
                .EndingWith("Service")
                .AsInterfaces()
                .RegisterAsLazySingleton();

            RegisterAppStart<MainViewModel>();

            Mvx.RegisterSingleton<IAuditService>(new AuditService());
            Mvx.RegisterSingleton<IUserContextService>(new UserContextService());
            
            // One instance backs both interfaces, so text passed to IErrorReporter reaches
            // subscribers of IErrorSource.ErrorReported.
            var errorApplicationObject = new ErrorApplicationObject();
            Mvx.RegisterSingleton<IErrorReporter>(errorApplicationObject);
            Mvx.RegisterSingleton<IErrorSource>(errorApplicationObject);
        }
    }
}
