// Stands in for Prism (Prism.Forms, Prism.Unity.Forms): the application classes, only the members MideVo calls.
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace Prism
{
    public abstract class PrismApplicationBase : Application
    {
    }

    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }
}

namespace Prism.Unity
{
    /// <summary>
    /// Makes the container (Unity) with IPageDialogService in it, runs the platform's RegisterTypes, then the
    /// application's RegisterTypes, then OnInitialized.
    /// </summary>
    public abstract class PrismApplication : PrismApplicationBase
    {
        public IContainerProvider Container { get; }

        /// <summary>Navigation from the application root (Application.MainPage).</summary>
        protected INavigationService NavigationService { get; }

        protected PrismApplication(IPlatformInitializer initializer = null)
        {
            var container = new UnityContainerExtension();
            Container = container;
            container.RegisterInstance<IContainerProvider>(container);
            container.RegisterInstance<IPageDialogService>(new PageDialogService());
            NavigationService = new PageNavigationService(container, null);
            // a modal page closed by the device's back button
            ModalPopped += (s, e) => PageNavigationService.SystemGoBack(e.Modal);
            initializer?.RegisterTypes(container);
            RegisterTypes(container);
            OnInitialized();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}
