/*
 * Configures MvvmCross for the Android app. It creates the core App, installs a
 * CustomAndroidPresenter and registers it as a singleton, adds AppCompat binding targets, loads
 * the picture chooser and messenger plugins, and registers the fragment type lookup. In its last
 * step it creates the error displayer and loads the file and download cache plugins before the
 * base step runs.
 */
using Android.Content;
using EvriRia.Core;
using EvriRia.Core.Services;

using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Views;
using EvriRia.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.PictureChooser;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Plugins.File;
using MvvmCross.Plugins.DownloadCache;
using MvvmCross.Platform.Plugins;

namespace EvriRia.Droid
{
    public class Setup : MvxAndroidSetup
    {
        public Setup(Context applicationContext) : base(applicationContext)
        {

        }

        protected override IMvxApplication CreateApp()
        {
            return new App();
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            var presenter = Mvx.IocConstruct<CustomAndroidPresenter>();
            // Registering this same instance lets other code resolve the exact presenter the
            // framework uses.
            Mvx.RegisterSingleton<IMvxAndroidViewPresenter>(presenter);
            return presenter;
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            MvxAppCompatSetupHelper.FillTargetFactories(registry);
            base.FillTargetFactories(registry);
        }

        public override void LoadPlugins(IMvxPluginManager pluginManager)
        {
            pluginManager.EnsurePluginLoaded<MvvmCross.Plugins.PictureChooser.PluginLoader>();
            pluginManager.EnsurePluginLoaded<MvvmCross.Plugins.Messenger.PluginLoader>();
            base.LoadPlugins(pluginManager);
        }

        protected override void InitializeIoC()
        {
            base.InitializeIoC();
            // This runs after base.InitializeIoC so the container exists.
            // ConstructAndRegisterSingleton builds the lookup right away rather than on first use.
            Mvx.ConstructAndRegisterSingleton<IFragmentTypeLookup, FragmentTypeLookup>();
        }

        protected override void InitializeLastChance()
        {
            new ErrorDisplayer(ApplicationContext);
            //some plugins need to be loaded before the App.cs is initialized
            //in case they are not loaded in the plugin bootstrap.
            MvvmCross.Plugins.File.PluginLoader.Instance.EnsureLoaded();
            MvvmCross.Plugins.DownloadCache.PluginLoader.Instance.EnsureLoaded();
            base.InitializeLastChance();
        }
    }
}
