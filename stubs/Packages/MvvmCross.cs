// Stand-in for MvvmCross (Platform, IoC, Core.ViewModels, Core.Views, Platform.Core, Platform.Platform,
// Platform.Converters), which no registry here serves: the IoC, the application, view models, commands
// and navigation handed to the presenter that the platform registers. Written from the callers in EvriRia.Core.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;

namespace MvvmCross.Platform.IoC
{
    public class MvxSimpleIoCContainer
    {
        public static MvxSimpleIoCContainer Instance { get; private set; } = new MvxSimpleIoCContainer();

        // The platform's setup starts each run with an empty container.
        public static MvxSimpleIoCContainer Initialize()
        {
            return Instance = new MvxSimpleIoCContainer();
        }

        private readonly Dictionary<Type, Lazy<object>> _singletons = new Dictionary<Type, Lazy<object>>();

        public void RegisterSingleton(Type type, Func<object> constructor)
        {
            lock (_singletons)
            {
                _singletons[type] = new Lazy<object>(constructor);
            }
        }

        public object Resolve(Type type)
        {
            Lazy<object> lazy;
            lock (_singletons)
            {
                // The real container throws MvxIoCResolveException for an unregistered type; this
                // one throws InvalidOperationException.
                if (!_singletons.TryGetValue(type, out lazy))
                    throw new InvalidOperationException("Failed to resolve type " + type.FullName);
            }
            return lazy.Value;
        }

        public object IocConstruct(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
        }
    }

    public static class MvxTypeExtensions
    {
        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith)
        {
            return types.Where(t => t.Name.EndsWith(endingWith));
        }

        public static IEnumerable<KeyValuePair<Type, Type>> AsInterfaces(this IEnumerable<Type> types)
        {
            return types.SelectMany(t => t.GetInterfaces().Select(i => new KeyValuePair<Type, Type>(i, t)));
        }

        public static void RegisterAsLazySingleton(this IEnumerable<KeyValuePair<Type, Type>> services)
        {
            foreach (var service in services)
            {
                var implementation = service.Value;
                MvxSimpleIoCContainer.Instance.RegisterSingleton(service.Key, () => MvxSimpleIoCContainer.Instance.IocConstruct(implementation));
            }
        }
    }
}

namespace MvvmCross.Platform
{
    public static class Mvx
    {
        public static T Resolve<T>() where T : class
        {
            return (T)MvxSimpleIoCContainer.Instance.Resolve(typeof(T));
        }

        public static void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
        {
            MvxSimpleIoCContainer.Instance.RegisterSingleton(typeof(TInterface), () => theObject);
        }

        public static object IocConstruct(Type type)
        {
            return MvxSimpleIoCContainer.Instance.IocConstruct(type);
        }

        public static void Warning(string message)
        {
            System.Diagnostics.Trace.WriteLine("mvx:Warning: " + message);
        }
    }
}

namespace MvvmCross.Platform.Core
{
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action, bool maskExceptions = true);
    }
}

namespace MvvmCross.Platform.Platform
{
    public interface IMvxJsonConverter
    {
        string SerializeObject(object toSerialise);
        T DeserializeObject<T>(string inputText);
    }
}

namespace MvvmCross.Plugins.Json
{
    // The Json plugin hands on to Newtonsoft.Json.
    public class MvxJsonConverter : MvvmCross.Platform.Platform.IMvxJsonConverter
    {
        public string SerializeObject(object toSerialise)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(toSerialise);
        }

        public T DeserializeObject<T>(string inputText)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(inputText);
        }
    }
}

namespace MvvmCross.Platform.Converters
{
    public abstract class MvxValueConverter<TFrom, TTo>
    {
        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

namespace MvvmCross.Core.Views
{
    // What the platform registers to show and close the requested view models.
    public interface IMvxViewPresenter
    {
        void Show(MvvmCross.Core.ViewModels.MvxViewModelRequest request);
        void Close(MvvmCross.Core.ViewModels.IMvxViewModel viewModel);
    }
}

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModel
    {
        void Start();
    }

    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType, IDictionary<string, string> parameterValues)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterValues ?? new Dictionary<string, string>();
        }

        public Type ViewModelType { get; private set; }
        public IDictionary<string, string> ParameterValues { get; private set; }
    }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request);
    }

    // Creates the view model through the IoC, calls each of its Init methods with the request's values, then Start.
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request)
        {
            var viewModel = (IMvxViewModel)Mvx.IocConstruct(request.ViewModelType);
            foreach (var init in request.ViewModelType.GetMethods().Where(m => m.Name == "Init" && !m.IsAbstract))
            {
                // Each parameter gets the raw string from the request, or null when absent; the
                // real loader parses values into the parameter types, so here a value given for a
                // non-string parameter makes Invoke throw.
                init.Invoke(viewModel, init.GetParameters().Select(p =>
                {
                    string value;
                    return request.ParameterValues.TryGetValue(p.Name, out value) ? value : null;
                }).ToArray());
            }
            // The real loader also reloads saved state between Init and Start; this stub has no
            // saved state.
            viewModel.Start();
            return viewModel;
        }
    }

    public abstract class MvxViewModel : IMvxViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public virtual void Start()
        {
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body as MemberExpression ?? (MemberExpression)((UnaryExpression)property.Body).Operand;
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(body.Member.Name));
        }

        protected bool ShowViewModel<TViewModel>(object parameterValuesObject = null) where TViewModel : IMvxViewModel
        {
            var values = parameterValuesObject?.GetType().GetProperties()
                .ToDictionary(p => p.Name, p => p.GetValue(parameterValuesObject)?.ToString());
            return ShowViewModel<TViewModel>(values);
        }

        protected bool ShowViewModel<TViewModel>(IDictionary<string, string> parameterValues) where TViewModel : IMvxViewModel
        {
            // The real view model hands the request to its view dispatcher, which shows it on the
            // main thread; here the presenter is called directly on the caller's thread and true
            // is always returned.
            Mvx.Resolve<IMvxViewPresenter>().Show(new MvxViewModelRequest(typeof(TViewModel), parameterValues));
            return true;
        }

        protected bool Close(IMvxViewModel viewModel)
        {
            Mvx.Resolve<IMvxViewPresenter>().Close(viewModel);
            return true;
        }
    }

    public class MvxCommand : System.Windows.Input.ICommand
    {
        private readonly Action _execute;

        public MvxCommand(Action execute)
        {
            _execute = execute;
        }

        /// <summary>
        /// Unlike the real MvxCommand, which takes an optional canExecute and raises
        /// CanExecuteChanged, this one always reports executable and drops any handler added.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute();
        }
    }

    public class MvxCommand<T> : System.Windows.Input.ICommand
    {
        private readonly Action<T> _execute;

        public MvxCommand(Action<T> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }

    public class MvxAppStart<TViewModel> : MvxViewModel, IMvxAppStart where TViewModel : IMvxViewModel
    {
        public void Start(object hint = null)
        {
            ShowViewModel<TViewModel>(hint);
        }
    }

    public abstract class MvxApplication
    {
        public virtual void Initialize()
        {
        }

        protected IEnumerable<Type> CreatableTypes()
        {
            return GetType().GetTypeInfo().Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && t.GetConstructors().Any());
        }

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
        {
            Mvx.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
        }
    }
}
