/*
 * View model for a modal page that lists the selected service's blog themes of one article class
 * and records which ones the user picks. OnNavigatedTo reads the "type" parameter and builds the
 * list from the service's themes. Items whose titles appear in the comma-separated selection saved
 * in DataManager start out selected. In "handmade" mode each tap toggles one item and the page
 * stays open; in "collection" mode a tap keeps only that item selected and closes at once.
 * ClosePage joins the selected titles, stores them back in DataManager, broadcasts them and closes
 * the modal. SelectionType must already be set before CreateSelectionItems or ClosePage run,
 * because both branch on it.
 */
using Prism.AppModel;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Collections.ObjectModel;
using FenmeTra;
using System.Linq;
using MideVo.Models;
using MideVo.Utilities;

namespace MideVo.ViewModels
{
    public class LorlezoBlogThemeSelectPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Set only from the "type" navigation parameter. CreateSelectionItems and ClosePage match
        /// "handmade", "collection" and "labo"; any other value reads no saved themes and stores
        /// nothing.
        /// </summary>
        private string SelectionType { get; set; }
        /// <summary>
        /// Title of the pseudo-item placed first in the collection list; ClosePage sends an empty
        /// string instead when this is the whole selection.
        /// </summary>
        private string TitleAll = "All";

        /// <summary>
        /// CreateSelectionItems replaces this collection as a whole through the setter, so the
        /// bound list is rebuilt rather than edited in place.
        /// </summary>
        private ObservableCollection<CLorlezoBlogThemeSelectionItem> _selectionItems = new ObservableCollection<CLorlezoBlogThemeSelectionItem>();
        public ObservableCollection<CLorlezoBlogThemeSelectionItem> SelectionItems
        {
            get { return _selectionItems; }
            set { SetProperty(ref _selectionItems, value); }
        }
        /// <summary>
        /// Assigned in OnNavigatedTo, not the constructor, so it stays null when navigation carries
        /// no known "type".
        /// </summary>
        public DelegateCommand<string> CommandItemSelected { get; private set; }
        public DelegateCommand CommandCloseButton { get; set; }

        public LorlezoBlogThemeSelectPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics)
      : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {

            DataManager.forDebug("ViewMode [LorlezoBlogThemeSelectPageViewModel] コンストラクタ");
            Title = "";

            // Closing by button also goes through ClosePage, so the current selection is saved and
            // broadcast even if no item was tapped.
            this.CommandCloseButton = new DelegateCommand(async () => { await ClosePage(); });
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            DataManager.forDebug("ViewMode [LorlezoBlogThemeSelectPageViewModel] OnNavigatedTo: param : " + parameters);

            // Without a "type" parameter no items are built and the list stays empty.
            if (parameters.ContainsKey("type"))
            {
                this.SelectionType = (string)parameters["type"];

                if (this.SelectionType == "handmade")
                {
                    this.Title = "アイテム選択";
                    CreateSelectionItems(BlogArticleClass.HandMade);
                    // Handmade mode allows several selections: each tap toggles one item.
                    this.CommandItemSelected = new DelegateCommand<string>(async (string item) => { await CItemTapped(item); });
                }
                else if (this.SelectionType == "collection")
                {
                    this.Title = "ブランド選択";
                    CreateSelectionItems(BlogArticleClass.Collection);
                    // Collection mode is single-choice: a tap selects one item and closes the
                    // page.
                    this.CommandItemSelected = new DelegateCommand<string>(async (string item) => { await CItemSelected(item); });
                }
            }
        }

        /// <summary>
        /// An item is selected only when its title equals a whole saved entry, compared
        /// case-sensitively. For saved "A,B", "A" is selected but "AB" is not; a null array leaves
        /// every item unselected.
        /// </summary>
        private CLorlezoBlogThemeSelectionItem CreateItem(string themeTitle, string[] selectedThemes)
        {
            var selectedItems = new CLorlezoBlogThemeSelectionItem();
            selectedItems.ThemeTitle = themeTitle;
            if (selectedThemes != null && selectedThemes.Contains(themeTitle))
            {
                selectedItems.IsSelected = true;
            }
            else
            {
                selectedItems.IsSelected = false;
            }
            return selectedItems;
        }

        private void CreateSelectionItems(BlogArticleClass blogArticleClass)
        {
            string themes = null;
            if (this.SelectionType == "handmade")
            {
                themes = DataManager.SelectedBlogThemeHandmade;
            }
            else if (this.SelectionType == "collection")
            {
                themes = DataManager.SelectedBlogThemeCollection;
            }
            else if (this.SelectionType == "labo")
            {
                themes = DataManager.SelectedBlogThemeLabo;
            }

            string[] selectedThemes = null;
            if (themes != null)
            {
                // Entries are not trimmed, so a saved "A, B" gives " B", which does not match a
                // theme titled "B". An empty saved string yields one empty entry that matches no
                // theme.
                selectedThemes = themes.Split(',');
            }

            var selectionItems = new ObservableCollection<CLorlezoBlogThemeSelectionItem>();
            // Only the collection list gets the "All" item, and it is added before any theme, so
            // it is always first.
            if (blogArticleClass == BlogArticleClass.Collection)
            {
                //すべて表示
                selectionItems.Add(CreateItem(TitleAll, selectedThemes));
            }

            // Themes keep the order of the service's BlogThemes list, filtered to the requested
            // article class.
            foreach (CBlogTheme blogTheme in DataManager.SelectedService.ServiceDetail.BlogThemes)
            {
                DataManager.forDebug("ViewMode [LorlezoBlogThemeSelectPageViewModel] CreateSelectionItemsCollection: blogTheme.BlogArticleClass : " + blogTheme.BlogArticleClass.ToString());

                if (blogTheme.BlogArticleClass == blogArticleClass)
                {
                    DataManager.forDebug("ViewMode [LorlezoBlogThemeSelectPageViewModel] CreateSelectionItemsCollection: 選択中 blogTheme.BlogArticleThemeName : " + blogTheme.BlogArticleThemeName);
                    selectionItems.Add(CreateItem(blogTheme.BlogArticleThemeName, selectedThemes));
                }
            }
            this.SelectionItems = selectionItems;
        }

        /// <summary>
        /// Flips IsSelected on the first item whose title matches and stops there, so only the
        /// first of any duplicate titles changes. The page stays open.
        /// </summary>
        private async Task CItemTapped(string selectedItem)
        {
            DataManager.forDebug("ViewMode [LorlezoBlogThemeSelectPageViewModel] CItemTapped() selectedItem : " + selectedItem);

            foreach (var item in this.SelectionItems)
            {
                if (selectedItem == item.ThemeTitle)
                {
                    if (item.IsSelected == false)
                    {
                        //選択にして_itemを選択項目に追加
                        item.IsSelected = true;
                        item.CheckMark = null;
                    }
                    else
                    {
                        //選択解除して_itemを選択項目から消す
                        item.IsSelected = false;
                        item.CheckMark = null;
                    }
                    break;
                }
            }
            await Task.Delay(100).ConfigureAwait(false);
        }

        /// <summary>
        /// One pass selects every item titled like the tapped one and clears all others, then saves
        /// and closes. Example: with All selected, tapping X leaves only X selected, so "X" is
        /// saved.
        /// </summary>
        private async Task CItemSelected(string selectedItem)
        {
            DataManager.forDebug("ViewMode [LorlezoBlogThemeSelectPageViewModel] CItemSelected() selectedItem : " + selectedItem);

            foreach (var item in this.SelectionItems)
            {
                if (item.IsSelected == false && selectedItem == item.ThemeTitle)
                {
                    //選択にして_itemを選択項目に追加
                    item.IsSelected = true;
                    item.CheckMark = null;
                }
                else if (item.IsSelected == true && selectedItem != item.ThemeTitle)
                {
                    //選択解除して_itemを選択項目から消す
                    item.IsSelected = false;
                    item.CheckMark = null;
                }
            }
            await ClosePage();
        }

        /// <summary>
        /// Selected titles are joined in list order, e.g. B and D give "B,D"; no selection gives an
        /// empty string, which is still stored.
        /// </summary>
        private async Task ClosePage()
        {
            var themeList = new List<string>();
            foreach (var item in this.SelectionItems)
            {
                if (item.IsSelected == true)
                {
                    themeList.Add(item.ThemeTitle);
                }
            }

            string themesForRealm = string.Join(",", themeList);
            if (this.SelectionType == "handmade")
            {
                this.DataManager.SelectedBlogThemeHandmade = themesForRealm;
            }
            else if (this.SelectionType == "labo")
            {
                this.DataManager.SelectedBlogThemeLabo = themesForRealm;
            }
            else if (this.SelectionType == "collection")
            {
                this.DataManager.SelectedBlogThemeCollection = themesForRealm;
            }

            // The choice is saved first. The broadcast and the close happen only when the
            // close-modal command can execute; otherwise the page stays open.
            if (CommandCloseModal.CanExecute())
            {
                var param = themesForRealm;
                // Only an exact "All" becomes empty, so receivers get "" to mean no theme filter;
                // "All,X" would be sent unchanged.
                if (themesForRealm == TitleAll)
                {
                    param = "";
                }
                MessagingCenter.Send<string>(param, "RefreshBlogForSelectingTheme");
                await Task.Delay(300);
                CommandCloseModal.Execute();
            }
        }
    }
}
