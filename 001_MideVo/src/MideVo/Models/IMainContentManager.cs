/*
 * Contract for the view-state object behind the main content screens. It raises property-change
 * notifications for layout values (GridLength heights, Thickness margins, popup sizes), colours,
 * visibility flags and per-category tab switches. Most of its methods take counts, strings or
 * flags. UpdateAll is the only member that receives an IDataManager, and CreateScreensOnTabBar
 * receives a screen collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using FenmeTra;
using System.Runtime.CompilerServices;
using PanCardView;
using MideVo.Utilities;
using System.Reflection.Emit;

namespace MideVo.Models
{
	public interface IMainContentManager : INotifyPropertyChanged
	{
        int Max { get; set; }
        ObservableCollection<MainContent> Contents { get; set; }

        // SampleTab : とても簡易的な仮のタブメニューで使用するすべて(始めにアンドロイドファームを起動した時点で見られる標準品の内容)。
        //すべてのメニュー項目、コンテンツ (ニュース、月替わり、定番、コラム、クーポンなど) すべてが連なっている
        ObservableCollection<CScreen> Screens { get; set; }

        // アプリ使用の初めの画面にタブメニューで表示するコマンドボタンの項目 (SampleTabの簡易的なタブメニューはやめた)
        ObservableCollection<CScreen> ScreensOnTabBar { get; set; }

        /// <summary>
        /// Nullable like IDataManager.CurrentScreenType, so an absent current screen can be held.
        /// </summary>
        ScreenType? CurrentScreenType { get; set; }

        bool IsNewlyActive { get; set; }
        bool IsServiceActive { get; set; }
        /// <summary>
        /// The same FollowMode type that ICServiceDetail exposes.
        /// </summary>
        FollowMode FollowMode { get; set; }

        // TopBarBackgrounds
        ObservableCollection<GridLength> HeightOfTopBars { get; set; }

        // Bar項目はボックスの外に表示する
        bool IsBarItemsPlacedOnTopBar { get; set; }

        // Barcode検索 ("isTrideMemberCheckFromOtherApp" にて表示非表示切替)
        bool IsBarItemBarcodeSearch { get; set; }



        // TopBarを会員ページで使っているメニューに合わせる
        bool IsBarItemsForLorlezo { get; set; }
        /// <summary>
        /// Set alongside IsBarItemsForLorlezo to choose which app's top bar menu is used.
        /// </summary>
        bool IsBarItemsForLorrotix { get; set; }



        // Title項目はボックスの左
        bool IsTitlePlacedOnLeftOfTopBar { get; set; }

        // タイトルタイポグラフィ
        Thickness MarginOfTitleOnTopBar { get; set; }

        //カテゴリー・ブログ・お気に入りのポップアップ
        double PopupWidth { get; set; }
        double PopupHeight { get; set; }
        /// <summary>
        /// ButtonHeightOnPopup is an int, while the popup's width and height are doubles.
        /// </summary>
        int ButtonHeightOnPopup { get; set; }

        // Carousel
        GridLength HeightOfCarouselGrid { get; set; }

        // MenuCategoryTypeに対するタブのON/OFF
        ObservableCollection<bool> IsNewlyCategoryActives { get; set; }
        /// <summary>
        /// The bool activity lists are settable, while NewlyCategoryTypes and ServiceCategoryTypes
        /// below are read-only.
        /// </summary>
        ObservableCollection<bool> IsServiceCategoryActives { get; set; }
        ObservableCollection<MenuCategoryType> NewlyCategoryTypes { get; }
        ObservableCollection<MenuCategoryType> ServiceCategoryTypes { get; }

        bool IsArticleListViewRefreshing { get; set; }

        // 単一 または 複数 View の表示

        // - ViewCell
        bool IsShopsListVisible { get; set; }
        bool IsShopsMapVisible { get; set; }
        // - TableSection
        // エリアMap
        bool IsShopInfoVisible { get; set; }
        bool IsShopPhotoListVisible { get; set; }

        // - Stack or Grid
        // Carousel
        bool IsShopPhotoViewerVisible { get; set; }
        // 写真一覧ページでの写真
        bool IsPhotoOneVisible { get; set; }
        // SopPhotoPage
        string ShopPhotoPageNumber { get; set; }
        // Mapページで地図を表示するかしないか
        bool IsShopMapVisible { get; set; }

        /// <summary>
        /// HeightOfPointListView pairs with ChangeHeightOfPointListView, which receives the list's
        /// item count.
        /// </summary>
        GridLength HeightOfBarcodeAlert { get; set; }
        GridLength HeightOfPointListView { get; set; }
        // bar width
        int WidthOfRankingBarMax { get; set; }
        /// <summary>
        /// The current bar width sits beside WidthOfRankingBarMax; ChangeWidthOfRankingBar takes a
        /// total and a maximum value as ints.
        /// </summary>
        int WidthOfRankingBar { get; set; }
        Thickness MarginOfTextInRankingBar { get; set; }
        TextAlignment AlignmentOfTextInRankingBar { get; set; }
        Color ColorOfRankingName { get; set; }
        Color ColorOfRankingNameBackground { get; set; }
        Color ColorOfRankingBar { get; set; }
        Color ColorOfTextInRankingBar { get; set; }
        // めんどくさいので4つ下だけ考える
        ObservableCollection<GridLength> HeightOfRankInfos { get; set; }

        /// <summary>
        /// This group of flags is switched by ToggleLorlezoContentVisibles.
        /// </summary>
        bool IsLorlezoCreateBlogVisible { get; set; }
        bool IsLorlezoCreateWorkshopVisible { get; set; }
        bool IsLorlezoCreateChannelVisible { get; set; }
        bool IsLorlezoCreateBooksVisible { get; set; }

        bool IsLorlezoItemShinjukuVisible { get; set; }
        bool IsLorlezoItemMachidaVisible { get; set; }
        bool IsLorlezoItemBuyerselectVisible { get; set; }
        bool IsLorlezoItemOnlineshopnewVisible { get; set; }

        bool IsLorlezoCreateBlogListVisible { get; set; }
        bool IsLorlezoItemBlogListVisible { get; set; }

        /// <summary>
        /// HeightOfBlogTheme is a GridLength like the other height members, so it can hold a fixed,
        /// auto or star size.
        /// </summary>
        GridLength HeightOfBlogTheme { get; set; }
        string ParameterOfBlogTheme { get; set; }

        ObservableCollection<ImageSource> ImagesLorlezoPoint1 { get; set; }
        ObservableCollection<ImageSource> ImagesLorlezoPoint2 { get; set; }

        /// <summary>
        /// UpdateAll receives the IDataManager as an argument, so this interface keeps no reference
        /// of its own to it.
        /// </summary>
        void UpdateAll(IDataManager dataManager);
        void UpdateTopBar();
        void UpdateContentsVisible();
        void UpdateCategorySelection(string categoryName);
        void CreateScreensOnTabBar(ObservableCollection<CScreen> screens);
        void UpdateTabSelection();
        /// <summary>
        /// Takes no argument and begins with a lowercase letter, unlike ToggleShopVisibles, which
        /// takes a string parameter.
        /// </summary>
        void toggleShopsMapVisible();
        void ToggleShopVisibles(string param);
        void ChangeShopPhotoViewerPageingText(int photoIndex, int photoCount);
        void ChangeHeightOfPointListView(int listCount);
        void ChangeWidthOfRankingBar(int totalValue, int maxValue);
        /// <summary>
        /// The colours depend on whether the app running is the Lorrotix one.
        /// </summary>
        void ChangeColorInMemberPageForLorlezo(bool isAppLorrotix);
        /// <summary>
        /// ToggleShopVisibles and ToggleLorlezoContentVisibles both select their target by string
        /// rather than enum, so callers must pass a value the implementation recognizes.
        /// </summary>
        void ToggleLorlezoContentVisibles(string param);
    }
}
