// Stands in for Prism (Prism.Forms): Prism.Navigation, only the members MideVo calls. Pages come from the
// container as registered for navigation; see PageNavigationService for what a navigation does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Common;
using Prism.Ioc;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public interface INavigationService
    {
        Task<INavigationResult> NavigateAsync(string name);
        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters);
        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters, bool? useModalNavigation, bool animated);
        Task<INavigationResult> GoBackAsync();
        Task<INavigationResult> GoBackAsync(INavigationParameters parameters);
        Task<INavigationResult> GoBackAsync(INavigationParameters parameters, bool? useModalNavigation, bool animated);
    }

    public interface INavigationResult
    {
        bool Success { get; }
        Exception Exception { get; }
    }

    public interface INavigationParameters
    {
        object this[string key] { get; }
        bool ContainsKey(string key);
        void Add(string key, object value);
        int Count { get; }
    }

    public interface INavigationAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);
        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface IDestructible
    {
        void Destroy();
    }

    public class NavigationParameters : INavigationParameters
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public NavigationParameters()
        {
        }

        /// <summary>
        /// "a=b&amp;c=d" (a leading '?' is allowed); keys and values are URL-decoded, values stay strings.
        /// </summary>
        public NavigationParameters(string query)
        {
            foreach (var pair in (query ?? "").TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var i = pair.IndexOf('=');
                var key = Uri.UnescapeDataString(i < 0 ? pair : pair.Substring(0, i));
                _values[key] = i < 0 ? "" : Uri.UnescapeDataString(pair.Substring(i + 1));
            }
        }

        /// <summary>null when the key is missing.</summary>
        public object this[string key] => _values.TryGetValue(key, out var value) ? value : null;

        public bool ContainsKey(string key) => _values.ContainsKey(key);

        public void Add(string key, object value) => _values.Add(key, value);

        public int Count => _values.Count;

        internal IEnumerable<KeyValuePair<string, object>> Values => _values;

        public override string ToString() => string.Join("&", _values.Select(v => v.Key + "=" + v.Value));
    }

    internal class NavigationResult : INavigationResult
    {
        public bool Success { get; set; }
        public Exception Exception { get; set; }
    }

    /// <summary>
    /// The navigation service of one page (or, with no page, of the application root).
    /// "X?a=1" pushes X on the NavigationPage that holds this page, or modally (useModalNavigation == true,
    /// or no NavigationPage holds it); "NavigationPage/X" makes a NavigationPage with X as its root; a leading
    /// '/' replaces Application.MainPage (the old pages are destroyed). The query belongs to the last name.
    /// Then OnNavigatedFrom on the page left and OnNavigatedTo on each page made.
    /// GoBackAsync pops the NavigationPage, or at its root (or with useModalNavigation == true) the modal;
    /// OnNavigatedFrom on the page popped, OnNavigatedTo on the page revealed, then Destroy on the popped.
    /// </summary>
    internal class PageNavigationService : INavigationService
    {
        // > 0 while a service pushes or pops, so that SystemGoBack leaves those pops to the service
        private static int s_busy;

        private readonly UnityContainerExtension _container;
        private readonly Page _page;

        public PageNavigationService(UnityContainerExtension container, Page page)
        {
            _container = container;
            _page = page;
        }

        public Task<INavigationResult> NavigateAsync(string name) => NavigateAsync(name, null, null, true);

        public Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters) => NavigateAsync(name, parameters, null, true);

        public async Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters, bool? useModalNavigation, bool animated)
        {
            s_busy++;
            try
            {
                var app = Application.Current;
                var q = name.IndexOf('?');
                var path = q < 0 ? name : name.Substring(0, q);
                var navigationParameters = new NavigationParameters(q < 0 ? null : name.Substring(q + 1));
                foreach (var pair in (parameters as NavigationParameters)?.Values ?? Enumerable.Empty<KeyValuePair<string, object>>())
                {
                    if (!navigationParameters.ContainsKey(pair.Key))
                    {
                        navigationParameters.Add(pair.Key, pair.Value);
                    }
                }
                var absolute = path.StartsWith("/") || app.MainPage == null;
                var from = _page ?? PageUtilities.GetTopPage();
                var current = from;
                var made = new List<Page>();
                List<Page> replaced = null;
                foreach (var segment in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var page = _container.CreatePage(segment);
                    if (page is NavigationPage navigationPage)
                    {
                        navigationPage.Popped += (s, e) => SystemGoBack(e.Page);
                    }
                    if (made.Count == 0 && absolute)
                    {
                        replaced = PageUtilities.GetAllPages();
                        while (app.MainPage?.Navigation.ModalStack.Count > 0)
                        {
                            await app.MainPage.Navigation.PopModalAsync(false);
                        }
                        app.MainPage = page;
                    }
                    else if (current is NavigationPage fresh && made.Contains(fresh) && fresh.CurrentPage == null)
                    {
                        await fresh.PushAsync(page, false);
                    }
                    else if (useModalNavigation != true && current.Parent is NavigationPage holder)
                    {
                        await holder.PushAsync(page, animated);
                    }
                    else
                    {
                        await app.MainPage.Navigation.PushModalAsync(page, animated);
                    }
                    made.Add(page);
                    current = page;
                }
                PageUtilities.OnNavigatedFrom(from, navigationParameters);
                made.ForEach(p => PageUtilities.OnNavigatedTo(p, navigationParameters));
                replaced?.ForEach(PageUtilities.Destroy);
                return new NavigationResult { Success = true };
            }
            catch (Exception ex)
            {
                return new NavigationResult { Exception = ex };
            }
            finally
            {
                s_busy--;
            }
        }

        public Task<INavigationResult> GoBackAsync() => GoBackAsync(null, null, true);

        public Task<INavigationResult> GoBackAsync(INavigationParameters parameters) => GoBackAsync(parameters, null, true);

        public async Task<INavigationResult> GoBackAsync(INavigationParameters parameters, bool? useModalNavigation, bool animated)
        {
            s_busy++;
            try
            {
                var app = Application.Current;
                var page = _page ?? PageUtilities.GetTopPage();
                Page popped;
                if (useModalNavigation != true && page.Parent is NavigationPage holder && holder.Navigation.NavigationStack.Count > 1)
                {
                    popped = await holder.PopAsync(animated);
                }
                else if (app.MainPage.Navigation.ModalStack.Count > 0)
                {
                    popped = await app.MainPage.Navigation.PopModalAsync(animated);
                }
                else
                {
                    return new NavigationResult { Exception = new InvalidOperationException("There is no page to go back from.") };
                }
                WentBack(popped, parameters ?? new NavigationParameters());
                return new NavigationResult { Success = true };
            }
            catch (Exception ex)
            {
                return new NavigationResult { Exception = ex };
            }
            finally
            {
                s_busy--;
            }
        }

        /// <summary>
        /// A page popped by the device (back button), not by a service: the same calls as GoBackAsync.
        /// </summary>
        internal static void SystemGoBack(Page popped)
        {
            if (s_busy == 0)
            {
                WentBack(popped, new NavigationParameters());
            }
        }

        private static void WentBack(Page popped, INavigationParameters parameters)
        {
            PageUtilities.OnNavigatedFrom(PageUtilities.GetTopPage(popped), parameters);
            PageUtilities.OnNavigatedTo(PageUtilities.GetTopPage(), parameters);
            PageUtilities.Destroy(popped);
        }
    }
}
