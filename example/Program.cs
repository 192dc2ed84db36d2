// The phone's part: what the Android layer (EvriRia.Droid: Setup, the launcher activity, the presenter and
// ErrorDisplayer) does to start the core, with the stand-ins of stubs/ for the device. It prints each view
// model shown or closed, each dialog, each page opened in the browser and each reported error.
// Run: EVRIRIA_SERVER=http://127.0.0.1:5080/ dotnet run --project example
using System;
using System.Collections.Generic;
using System.IO;
using Chance.MvvmCross.Plugins.UserInteraction;
using EShyMedia.MvvmCross.Plugins.DeviceInfo;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Json;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Plugins.PictureChooser;
using MvvmCross.Plugins.WebBrowser;

namespace EvriRia.Example
{
    // Shows each requested view model (created by the loader: Init, then Start) and keeps the back stack.
    public class Presenter : IMvxViewPresenter
    {
        private readonly TextWriter _console;
        /// <summary>
        /// The last entry is the view model currently shown.
        /// </summary>
        private readonly List<IMvxViewModel> _backStack = new List<IMvxViewModel>();

        public Presenter(TextWriter console)
        {
            _console = console;
        }

        public IMvxViewModel Current
        {
            // The lock is reentrant, so Close can read Current while already holding it.
            get { lock (_backStack) return _backStack.Count == 0 ? null : _backStack[_backStack.Count - 1]; }
        }

        public void Show(MvxViewModelRequest request)
        {
            // Init and Start run before the model is pushed, so during them Current is still the
            // previous view model.
            var viewModel = new MvxViewModelLoader().LoadViewModel(request);
            lock (_backStack)
                _backStack.Add(viewModel);
            _console.WriteLine("Shown: " + viewModel.GetType().Name);
        }

        public void Close(IMvxViewModel viewModel)
        {
            lock (_backStack)
            {
                // Removes the first match. "Closed" is printed even when the model was not in the
                // stack.
                _backStack.Remove(viewModel);
                _console.WriteLine("Closed: " + viewModel.GetType().Name + (Current == null ? "" : ", back to " + Current.GetType().Name));
            }
        }
    }

    // A console has no UI thread: the main-thread actions run at once.
    public class MainThreadDispatcher : IMvxMainThreadDispatcher
    {
        public bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            action();
            return true;
        }
    }

    public static class Phone
    {
        public static Presenter Start(TextWriter console)
        {
            // Synchronized so writes from the presenter, dialogs and error handler do not
            // interleave.
            console = TextWriter.Synchronized(console);
            // The container must exist before any RegisterSingleton call.
            MvxSimpleIoCContainer.Initialize();
            var presenter = new Presenter(console);
            Mvx.RegisterSingleton<IMvxViewPresenter>(presenter);
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(new MainThreadDispatcher());
            Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            Mvx.RegisterSingleton<IMvxJsonConverter>(new MvxJsonConverter());
            Mvx.RegisterSingleton<IUserInteraction>(new UserInteraction(console));
            Mvx.RegisterSingleton<IMvxDeviceInfo>(new MvxDeviceInfo());
            Mvx.RegisterSingleton<IMvxWebBrowserTask>(new MvxWebBrowserTask(console));
            var photos = Path.Combine(AppContext.BaseDirectory, "Photos");
            Mvx.RegisterSingleton<IMvxPictureChooserTask>(new MvxPictureChooserTask(Path.Combine(photos, "camera.png"), Path.Combine(photos, "gallery.png")));

            // Device services are registered first so the core's Initialize and its constructors
            // can resolve them.
            var app = new Core.App();
            app.Initialize();
            // Hooked after Initialize registers the error source but before Start, so errors
            // during start-up are printed.
            Mvx.Resolve<Core.IErrorSource>().ErrorReported += (sender, e) => console.WriteLine("Error: " + e.Message);
            Mvx.Resolve<IMvxAppStart>().Start();
            return presenter;
        }

        public static void Main()
        {
            Console.WriteLine("Server: " + Core.Services.Config.BaseUrl);
            Start(Console.Out);
        }
    }
}
