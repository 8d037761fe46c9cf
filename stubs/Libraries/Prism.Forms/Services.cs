// Stands in for Prism (Prism.Forms): Prism.Services.IPageDialogService, only the members MideVo calls.
using System.Threading.Tasks;
using Prism.Common;

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task DisplayAlertAsync(string title, string message, string cancelButton);
        Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);
    }

    /// <summary>
    /// Alerts through Xamarin.Forms' Page.DisplayAlert on the page on top, so that the platform answers them.
    /// </summary>
    internal class PageDialogService : IPageDialogService
    {
        public Task DisplayAlertAsync(string title, string message, string cancelButton)
        {
            return PageUtilities.GetTopPage().DisplayAlert(title, message, cancelButton);
        }

        public Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton)
        {
            return PageUtilities.GetTopPage().DisplayAlert(title, message, acceptButton, cancelButton);
        }
    }
}
