/*
 * Starts a fresh server stub on a free loopback port for each test and points the app at it
 * through the EVRIRIA_SERVER variable. It also resets the app's static state and starts the core
 * through Phone.Start with a synchronized writer that captures everything the app says. Tests
 * drive screens through the helpers: Show asks the presenter for a view model, and Shown and Wait
 * poll until something appears. Login, OpenCategory and NewAudit chain these from the login screen
 * down to a loaded audit. Dispose stops the server and clears the variable.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using EvriRia.Core.Services;
using EvriRia.Core.ViewModels;
using EvriRia.Example;
using Microsoft.AspNetCore.Builder;
using MvvmCross.Core.ViewModels;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvriRia.Tests
{
    // A fresh server stand-in on its own port, and the core started through the example as the phone starts it.
    public sealed class PhoneSession : IDisposable
    {
        public readonly WebApplication Server;
        /// <summary>
        /// Collects every line the app writes; tests read it through Said.
        /// </summary>
        public readonly StringWriter Output = new StringWriter();
        // The app writes through this synchronized writer (Phone.Start keeps it as it is), which locks itself on each write.
        private readonly TextWriter _synchronized;
        public readonly Presenter Presenter;

        public PhoneSession()
        {
            // Binding to port 0 lets the OS pick a free port, and the listener is then stopped so
            // the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            Server = EvriRia.ServerStub.ServerStub.Create(new[] { "--urls", url }, Path.Combine(AppContext.BaseDirectory, "seed.json"));
            Server.StartAsync().Wait();
            // Set after the server is up and before the core starts, so the app reaches this
            // session's server.
            Environment.SetEnvironmentVariable("EVRIRIA_SERVER", url);
            // Static values left by an earlier test are cleared, so each session starts from the
            // same state.
            Config.CategoryTypenName = "";
            Config.BadgeUser = string.Empty;
            AuditBaseViewModel.BadgeCount = 0;
            _synchronized = TextWriter.Synchronized(Output);
            Presenter = Phone.Start(_synchronized);
        }

        public string Said
        {
            // Locks the same object the synchronized writer locks on each write, so a read never
            // sees a write half done.
            get { lock (_synchronized) return Output.ToString(); }
        }

        public static T Wait<T>(Func<T> value, string what)
        {
            // Polls up to 200 times, 50 ms apart (about ten seconds), and returns the first value
            // that differs from the type's default: true for bools, nonzero for counts, non-null
            // for references.
            for (var i = 0; i < 200; i++)
            {
                var result = value();
                if (!Equals(result, default(T)))
                    return result;
                Thread.Sleep(50);
            }
            throw new TimeoutException("Waited in vain for " + what);
        }

        public T Shown<T>() where T : class, IMvxViewModel
        {
            // Polls until the presenter's current view model is of type T; a screen of any other
            // type reads as null and keeps the wait going.
            return Wait(() => Presenter.Current as T, typeof(T).Name + " to be shown");
        }

        public void WaitFor(string text)
        {
            // Waits until the output contains the text; on timeout, the message shows the output
            // as captured when waiting began.
            Wait(() => Said.Contains(text), "\"" + text + "\" in:\n" + Said);
        }

        public T Show<T>() where T : class, IMvxViewModel
        {
            Presenter.Show(new MvxViewModelRequest(typeof(T), null));
            return Shown<T>();
        }

        // The login screen as LoginView drives it.
        public LoginViewModel TryLogin(string user, string password, bool remember = false)
        {
            var login = Show<LoginViewModel>();
            login.User = user;
            login.Password = password;
            login.IsChecked = remember;
            login.Login.Execute(null);
            return login;
        }

        public MainViewModel Login(string user = "jsmith", string password = "audit123")
        {
            TryLogin(user, password);
            return Shown<MainViewModel>();
        }

        // Home as HomeFragment shows it, then a category picked.
        public SummaryViewModel OpenCategory(string category, out HomeViewModel home, string user = "jsmith", string password = "audit123")
        {
            // The out parameter is copied to a local because C# lambdas cannot capture out
            // parameters.
            var shown = home = Login(user, password).Home;
            Wait(() => shown.Categories, "the categories");
            home.ItemSelectedCommand.Execute(home.Categories.Single(c => c.AuditCategoryName == category));
            var summary = Shown<SummaryViewModel>();
            // The summary is returned only once its monthly dashboard has rows.
            Wait(() => summary.Monthly.DashBoard.Count, "the monthly dashboard");
            return summary;
        }

        // A template picked from the category's templates, its questionnaire and audit type loaded.
        public AuditEventViewModel NewAudit(string category, string template, string user = "jsmith", string password = "audit123")
        {
            // ShowTemplatesCommand takes the id of the category that home recorded as selected.
            OpenCategory(category, out var home, user, password).ShowTemplatesCommand.Execute(home.SelectedCategory.AuditCategoryId);
            var audit = Shown<AuditViewModel>();
            var templates = Wait(() => audit.AvailableTemplates.Templates, "the templates");
            audit.AvailableTemplates.ItemSelectedCommand.Execute(templates.Single(t => t.TemplateName == template));
            var auditEvent = Shown<AuditEventViewModel>();
            // The questionnaire and the type's fields arrive separately, and tests read both, so
            // the wait covers both.
            Wait(() => auditEvent.AuditEvent.Questionnaire != null && auditEvent.AuditEvent.Type.Fields != null, "the questionnaire and the audit type");
            return auditEvent;
        }

        public void Dispose()
        {
            Server.StopAsync().Wait();
            Environment.SetEnvironmentVariable("EVRIRIA_SERVER", null);
        }
    }
}
