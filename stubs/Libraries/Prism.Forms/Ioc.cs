// Stands in for Prism (Prism.Core, Prism.Unity.Forms): Prism.Ioc's container interfaces over Unity, only the
// members MideVo calls.
using System;
using System.Collections.Generic;
using Prism.Navigation;
using Unity;
using Unity.Injection;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom;
        IContainerRegistry Register<T>();
        IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom;
        IContainerRegistry RegisterSingleton<T>();
        IContainerRegistry RegisterInstance<T>(T instance);
        IContainerRegistry RegisterForNavigation<TView>(string name = null) where TView : Page;
        IContainerRegistry RegisterForNavigation<TView, TViewModel>(string name = null) where TView : Page;
    }

    public interface IContainerProvider
    {
        T Resolve<T>();
        object Resolve(Type type);
    }

    /// <summary>
    /// Unity behind both interfaces, plus the pages registered for navigation (name -> view, view -> view model).
    /// </summary>
    internal class UnityContainerExtension : IContainerRegistry, IContainerProvider
    {
        private readonly IUnityContainer _container = new UnityContainer();
        private readonly Dictionary<string, Type> _pages = new Dictionary<string, Type>();
        private readonly Dictionary<Type, Type> _viewModels = new Dictionary<Type, Type>();

        public IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom
        {
            _container.RegisterType<TFrom, TTo>();
            return this;
        }

        public IContainerRegistry Register<T>()
        {
            _container.RegisterType<T>();
            return this;
        }

        public IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            _container.RegisterSingleton<TFrom, TTo>();
            return this;
        }

        public IContainerRegistry RegisterSingleton<T>()
        {
            _container.RegisterSingleton<T>();
            return this;
        }

        public IContainerRegistry RegisterInstance<T>(T instance)
        {
            _container.RegisterInstance<T>(instance);
            return this;
        }

        public IContainerRegistry RegisterForNavigation<TView>(string name = null) where TView : Page
        {
            _pages[name ?? typeof(TView).Name] = typeof(TView);
            if (typeof(NavigationPage).IsAssignableFrom(typeof(TView)))
            {
                // made empty: its root is the next name of the navigation (not a Page from the container)
                _container.RegisterType<TView>(new InjectionConstructor());
            }
            return this;
        }

        public IContainerRegistry RegisterForNavigation<TView, TViewModel>(string name = null) where TView : Page
        {
            _viewModels[typeof(TView)] = typeof(TViewModel);
            return RegisterForNavigation<TView>(name);
        }

        public T Resolve<T>() => _container.Resolve<T>();

        public object Resolve(Type type) => _container.Resolve(type);

        /// <summary>
        /// Makes the page registered under the name and gives it its view model (the registered one, or by
        /// convention Views.XPage -> ViewModels.XPageViewModel), made with a navigation service of its own.
        /// </summary>
        internal Page CreatePage(string name)
        {
            if (!_pages.TryGetValue(name, out var viewType))
            {
                throw new KeyNotFoundException($"No page is registered for navigation as '{name}'.");
            }
            var page = (Page)_container.Resolve(viewType);
            if (!_viewModels.TryGetValue(viewType, out var viewModelType))
            {
                viewModelType = viewType.Assembly.GetType(viewType.FullName.Replace(".Views.", ".ViewModels.") + "ViewModel");
            }
            if (viewModelType != null)
            {
                page.BindingContext = _container.Resolve(viewModelType,
                    new DependencyOverride<INavigationService>(new PageNavigationService(this, page)));
            }
            return page;
        }
    }
}
