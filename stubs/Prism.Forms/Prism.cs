// Stand-in for Prism.Forms with Prism.Unity.Forms (not served by any registry here): the types and members that
// FenriVan's code and XAML name; the container is the Unity package's.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Behaviors")]

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }
}

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry Register(Type from, Type to);
        IContainerRegistry Register(Type from, Type to, string name);
    }

    public static class IContainerRegistryExtensions
    {
        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry containerRegistry) where TTo : TFrom =>
            containerRegistry.Register(typeof(TFrom), typeof(TTo));

        public static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, string name = null) where TView : Page =>
            containerRegistry.Register(typeof(object), typeof(TView), name ?? typeof(TView).Name);
    }
}

namespace Prism.Unity
{
    public abstract class PrismApplication : Application
    {
        protected PrismApplication(IPlatformInitializer initializer = null)
        {
            var container = new UnityContainer();
            IContainerRegistry registry = new Registry(container);
            registry.Register<IPageDialogService, PageDialogService>();
            initializer?.RegisterTypes(registry);
            RegisterTypes(registry);
            ViewModelLocator.Factory = (view, type) =>
                container.Resolve(type, new DependencyOverride(typeof(INavigationService), new PageNavigationService(container, (Page)view)));
            NavigationService = new PageNavigationService(container, null);
            OnInitialized();
        }

        protected INavigationService NavigationService { get; set; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();

        class Registry : IContainerRegistry
        {
            readonly IUnityContainer _container;

            public Registry(IUnityContainer container) { _container = container; }

            public IContainerRegistry Register(Type from, Type to) { _container.RegisterType(from, to); return this; }

            public IContainerRegistry Register(Type from, Type to, string name) { _container.RegisterType(from, to, name); return this; }
        }
    }
}

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value)) return false;
            storage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }

    public static class ViewModelLocator
    {
        internal static Func<object, Type, object> Factory;

        // Prism's convention: Views.XPage -> ViewModels.XPageViewModel, in the view's assembly
        public static void SetAutowireViewModel(BindableObject bindable, bool? value)
        {
            if (value != true) return;
            var view = bindable.GetType();
            var name = view.FullName.Replace(".Views.", ".ViewModels.") + (view.Name.EndsWith("View") ? "Model" : "ViewModel");
            bindable.BindingContext = Factory(bindable, view.Assembly.GetType(name, true));
        }
    }
}

namespace Prism.Commands
{
    public class DelegateCommand : ICommand
    {
        readonly Action _executeMethod;

        public DelegateCommand(Action executeMethod) { _executeMethod = executeMethod; }

        /// <summary>
        /// CanExecuteChanged ignores every subscription here and so is never raised, unlike Prism's
        /// DelegateCommand, which raises it through RaiseCanExecuteChanged or ObservesProperty.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        /// <summary>
        /// CanExecute is fixed at true because this stub takes no canExecute delegate, unlike
        /// Prism, whose DelegateCommand(Action, Func&lt;bool&gt;) reports that delegate's result,
        /// so a button bound here is never disabled by its command.
        /// </summary>
        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _executeMethod();
    }

    public class DelegateCommand<T> : ICommand
    {
        readonly Action<T> _executeMethod;

        public DelegateCommand(Action<T> executeMethod) { _executeMethod = executeMethod; }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        /// <summary>
        /// Also fixed at true, ignoring the parameter, where Prism's DelegateCommand&lt;T&gt;
        /// evaluates its canExecute delegate with the parameter cast to T.
        /// </summary>
        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _executeMethod((T)parameter);
    }
}

namespace Prism.Navigation
{
    public interface INavigationParameters
    {
        void Add(string key, object value);
        bool ContainsKey(string key);
        object this[string key] { get; }
    }

    public class NavigationParameters : Dictionary<string, object>, INavigationParameters
    {
    }

    public interface INavigationResult
    {
        bool Success { get; }
    }

    public interface INavigatedAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);
        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface INavigationAware : INavigatedAware
    {
    }

    public interface IDestructible
    {
        void Destroy();
    }

    public interface INavigationService
    {
        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null);
    }

    // navigation by page name, segments of a path pushed one after the other, in Prism's order of calls
    internal class PageNavigationService : INavigationService, INavigationResult
    {
        readonly IUnityContainer _container;
        readonly Page _page;

        public PageNavigationService(IUnityContainer container, Page page) { _container = container; _page = page; }

        /// <summary>
        /// Every navigation reports success here, even one that threw or found no page, unlike
        /// Prism, where NavigateAsync catches the exception and returns a result with Success false
        /// and the exception attached.
        /// </summary>
        public bool Success => true;

        public Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null)
        {
            parameters = parameters ?? new NavigationParameters();
            var navigation = _page?.Parent as NavigationPage;
            var from = _page;
            foreach (var segment in name.Split('/'))
            {
                var page = (Page)_container.Resolve(typeof(object), segment);
                if (navigation != null) navigation.PushAsync(page);
                else
                {
                    Application.Current.MainPage = page;
                    if ((navigation = page as NavigationPage) != null)
                    {
                        navigation.Popped += OnPopped;
                        continue;
                    }
                }
                (from?.BindingContext as INavigatedAware)?.OnNavigatedFrom(parameters);
                (page.BindingContext as INavigatedAware)?.OnNavigatedTo(parameters);
                from = page;
            }
            return Task.FromResult<INavigationResult>(this);
        }

        // the screen's own back
        static void OnPopped(object sender, NavigationEventArgs e)
        {
            var parameters = new NavigationParameters();
            (e.Page.BindingContext as INavigatedAware)?.OnNavigatedFrom(parameters);
            (((NavigationPage)sender).CurrentPage.BindingContext as INavigatedAware)?.OnNavigatedTo(parameters);
            (e.Page.BindingContext as IDestructible)?.Destroy();
        }
    }
}

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task DisplayAlertAsync(string title, string message, string cancelButton);
    }

    internal class PageDialogService : IPageDialogService
    {
        public Task DisplayAlertAsync(string title, string message, string cancelButton) =>
            Application.Current.MainPage.DisplayAlert(title, message, cancelButton);
    }
}

namespace Prism.Behaviors
{
    public class EventToCommandBehavior : Behavior<BindableObject>
    {
        public string EventName { get; set; }
        public ICommand Command { get; set; }
        public object CommandParameter { get; set; }
        public string EventArgsParameterPath { get; set; }

        protected override void OnAttachedTo(BindableObject bindable)
        {
            var info = bindable.GetType().GetEvent(EventName);
            var handler = GetType().GetMethod(nameof(OnEventRaised), BindingFlags.NonPublic | BindingFlags.Instance);
            info.AddEventHandler(bindable, Delegate.CreateDelegate(info.EventHandlerType, this, handler));
        }

        void OnEventRaised(object sender, EventArgs eventArgs)
        {
            var parameter = CommandParameter ?? (EventArgsParameterPath == null ? eventArgs : eventArgs.GetType().GetProperty(EventArgsParameterPath).GetValue(eventArgs));
            if (Command != null && Command.CanExecute(parameter)) Command.Execute(parameter);
        }
    }
}
