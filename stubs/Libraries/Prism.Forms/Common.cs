// Stands in for Prism (Prism.Forms): what Prism.Common does for the navigation here (the page on top, the
// lifecycle calls), and the namespaces Prism.AppModel and Prism.Events, which MideVo only names in usings.
using System.Collections.Generic;
using System.Linq;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Common
{
    internal static class PageUtilities
    {
        /// <summary>
        /// The page the user sees: the last modal page (or MainPage) of the application, or the given page,
        /// down through NavigationPages.
        /// </summary>
        public static Page GetTopPage(Page page = null)
        {
            var app = Application.Current;
            page = page ?? app.MainPage?.Navigation.ModalStack.LastOrDefault() ?? app.MainPage;
            while (page is NavigationPage navigationPage && navigationPage.CurrentPage != null)
            {
                page = navigationPage.CurrentPage;
            }
            return page;
        }

        /// <summary>The modal pages (the last first) and MainPage.</summary>
        public static List<Page> GetAllPages()
        {
            var mainPage = Application.Current.MainPage;
            var pages = mainPage?.Navigation.ModalStack.Reverse().ToList() ?? new List<Page>();
            if (mainPage != null)
            {
                pages.Add(mainPage);
            }
            return pages;
        }

        public static void OnNavigatedFrom(Page page, INavigationParameters parameters)
        {
            foreach (var aware in AwareOf<INavigationAware>(page))
            {
                aware.OnNavigatedFrom(parameters);
            }
        }

        public static void OnNavigatedTo(Page page, INavigationParameters parameters)
        {
            foreach (var aware in AwareOf<INavigationAware>(page))
            {
                aware.OnNavigatedTo(parameters);
            }
        }

        /// <summary>Destroy on the page and its view model; a NavigationPage's pages first, the last first.</summary>
        public static void Destroy(Page page)
        {
            if (page is NavigationPage navigationPage)
            {
                foreach (var child in navigationPage.Navigation.NavigationStack.Reverse())
                {
                    Destroy(child);
                }
            }
            foreach (var destructible in AwareOf<IDestructible>(page))
            {
                destructible.Destroy();
            }
        }

        // the page and its view model, when they implement T
        private static IEnumerable<T> AwareOf<T>(Page page) where T : class
        {
            if (page is T aware)
            {
                yield return aware;
            }
            if (page?.BindingContext is T viewModel && !ReferenceEquals(viewModel, page))
            {
                yield return viewModel;
            }
        }
    }
}

namespace Prism.AppModel
{
    // no member of Prism.AppModel is called; MideVo only names the namespace
    internal static class Unused
    {
    }
}

namespace Prism.Events
{
    // no member of Prism.Events is called; MideVo only names the namespace
    internal static class Unused
    {
    }
}
