/*
 * Bindable view model that takes part in Prism navigation and destruction through overridable
 * hooks with empty bodies, and exposes DataManager and PlatformService as settable properties.
 */
using Prism.Navigation;

using Prism.Mvvm;
using Prism.Services;
using MideVo.Models;
using MideVo.Utilities;

namespace MideVo.ViewModels
{
    public class ForOtherAppPageViewModel : BindableBase, INavigationAware, IDestructible
    {
        public IDataManager DataManager { get; set; }

        public IPlatformService PlatformService { get; set; }

        public ForOtherAppPageViewModel(IDataManager dataManager, IPlatformService platformService)
        {
        }

        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        public virtual void Destroy()
        {
        }
    }
}
