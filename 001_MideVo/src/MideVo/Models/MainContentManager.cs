/*
 * Holds the bindable layout state for the main screen: which content panes are visible, the
 * heights of the top bar rows, the tab bar entries, the category and sub-pane toggles, and sizes
 * derived from the display width. UpdateAll copies the screen list, the current screen, the
 * service flag and the follow mode from an IDataManager. It then calls UpdateTopBar and
 * UpdateContentsVisible, and both of them read those copied fields. CreateScreensOnTabBar must run
 * before UpdateTabSelection, which does nothing while the tab list is null. Most collections are
 * rebuilt and assigned whole, so bindings are notified through the property setter rather than by
 * item changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using FenmeTra;
using MideVo.Utilities;

namespace MideVo.Models
{
	/// <summary>
	/// Derives from Prism's BindableBase, so each SetProperty call raises PropertyChanged only when
	/// the new value differs from the stored one.
	/// </summary>
	public class MainContentManager : Prism.Mvvm.BindableBase
    {
		// GridLength
		private GridLength HeightZero = new GridLength(0);
		/// <summary>
		/// Fixed row heights: 44 for a normal top bar row, 45 for the Lorlezo create row and the
		/// blog theme row, 1 for the thin row that follows a 44 row, and zero to hide a row.
		/// </summary>
		private GridLength Height44 =  new GridLength(44);
		private GridLength Height45 =  new GridLength(45);
		private GridLength Height01 = new GridLength(1);

		// 個数
		private int Max = 7;				// 通常コンテンツ（トップページ、会員ページ、通知などリスト、テーマ特集、ブラウザ）
		/// <summary>
		/// Number of top bar row slots. Every collection assigned to HeightOfTopBars here has this
		/// many entries, and UpdateTopBar addresses them by index 0 to 12. Max (7) sizes Contents
		/// and the tab bar list in the same way.
		/// </summary>
		public int MaxTopBars = 13;

		// バインディングプロパティ
		//-----------------------------
		private ObservableCollection<CScreen> Screens { get; set; }
		/// <summary>
		/// Copied from the data manager in UpdateAll. Null means no screen is selected, which
		/// UpdateContentsVisible, UpdateTopBar and UpdateTabSelection each handle as a separate
		/// case.
		/// </summary>
		private ScreenType? CurrentScreenType { get; set; }

		public int HeightOfNewsLsitRow { get; set; }
		public GridLength HeightOfNewsEyecatch { get; set; }

		public int HeightOfBlogLsitRow { get; set; }
		public GridLength HeightOfBlogEyecatch { get; set; }

		private ObservableCollection<MainContent> _contents;
		/// <summary>
		/// One MainContent per pane slot, created hidden by the constructor. UpdateContentsVisible
		/// only changes IsVisible on these items, so after construction the collection and its
		/// items stay the same instances.
		/// </summary>
		public ObservableCollection<MainContent> Contents
		{
			get { return _contents;	}
			set	{ SetProperty(ref _contents, value); }
		}

		private ObservableCollection<GridLength> _heightOfTopBars;
		/// <summary>
		/// UpdateTopBar assigns a freshly built collection on every call instead of editing
		/// entries, so one change notification covers the whole bar layout.
		/// </summary>
		public ObservableCollection<GridLength> HeightOfTopBars
		{
			get { return _heightOfTopBars; }
			set { SetProperty(ref _heightOfTopBars, value); }
		}

		private bool _isBarItemsPlacedOnTopBar;
		public bool IsBarItemsPlacedOnTopBar
		{
			get { return _isBarItemsPlacedOnTopBar; }
			set { SetProperty(ref _isBarItemsPlacedOnTopBar, value); }
		}

		private bool _isBarItemBarcodeSearch;
		public bool IsBarItemBarcodeSearch
		{
			get { return _isBarItemBarcodeSearch; }
			set { SetProperty(ref _isBarItemBarcodeSearch, value); }
		}

		private bool _isBarItemsForLorlezo;
		public bool IsBarItemsForLorlezo
		{
			get { return _isBarItemsForLorlezo; }
			set { SetProperty(ref _isBarItemsForLorlezo, value); }
		}

		private bool _isBarItemsForLorrotix;
		public bool IsBarItemsForLorrotix
		{
			get { return _isBarItemsForLorrotix; }
			set { SetProperty(ref _isBarItemsForLorrotix, value); }
		}

		private bool _isTitlePlacedOnLeftOfTopBar;
		public bool IsTitlePlacedOnLeftOfTopBar
		{
			get { return _isTitlePlacedOnLeftOfTopBar; }
			set { SetProperty(ref _isTitlePlacedOnLeftOfTopBar, value); }
		}

		private Thickness _marginOfTitleOnTopBar;
		public Thickness MarginOfTitleOnTopBar
		{
			get { return _marginOfTitleOnTopBar; }
			set { SetProperty(ref _marginOfTitleOnTopBar, value); }
		}

		private ObservableCollection<CScreen> _screensOnTabBar;
		/// <summary>
		/// Stays null until CreateScreensOnTabBar runs. After that it always holds Max entries.
		/// </summary>
		public ObservableCollection<CScreen> ScreensOnTabBar
		{
			get { return _screensOnTabBar;}
			set { SetProperty(ref _screensOnTabBar, value); }
		}

		private bool _isNewlyActive = true;
		/// <summary>
		/// Starts true while IsServiceActive starts false. UpdateAll keeps the two flags opposite
		/// whenever the service flag changes.
		/// </summary>
		public bool IsNewlyActive
		{
			get { return _isNewlyActive;}
			set { SetProperty(ref _isNewlyActive, value); }
		}

		private bool _isServiceActive = false;
		public bool IsServiceActive
		{
			get { return _isServiceActive;}
			set { SetProperty(ref _isServiceActive, value); }
		}

		private FollowMode _followMode;
		/// <summary>
		/// Chooses which of top bar rows 5, 6 or 7 UpdateTopBar shows for article and coupon
		/// screens while the service toggle is active.
		/// </summary>
		public FollowMode FollowMode
		{
			get { return _followMode; }
			set { SetProperty(ref _followMode, value); }
		}

		// ポップアップ
		private double _popupWidth;
		public double PopupWidth
		{
			get { return _popupWidth; }
			set { SetProperty(ref _popupWidth, value); }
		}
		private double _popupHeight;
		public double PopupHeight
		{
			get { return _popupHeight; }
			set { SetProperty(ref _popupHeight, value); }
		}
		private int _buttonHeightOnPopup;
		public int ButtonHeightOnPopup
		{
			get { return _buttonHeightOnPopup; }
			set { SetProperty(ref _buttonHeightOnPopup, value); }
		}

		// トップページ・カルーセル
		private GridLength _heightOfCarouselGrid = new GridLength(0);
		/// <summary>
		/// Zero until ChangeCarouselGridSize supplies a height derived from the display width.
		/// </summary>
		public GridLength HeightOfCarouselGrid
		{
			get { return _heightOfCarouselGrid; }
			set { SetProperty(ref _heightOfCarouselGrid, value); }
		}

		//-----------------
		// お知らせ 一覧
		//-----------------
		private ObservableCollection<bool> _isNewlyCategoryActives;
		/// <summary>
		/// One flag per entry of NewlyCategoryTypes, in the same order. The constructor selects
		/// index 0. UpdateCategorySelection leaves at most one flag true.
		/// </summary>
		public ObservableCollection<bool> IsNewlyCategoryActives
		{
			get { return _isNewlyCategoryActives; }
			set { SetProperty(ref _isNewlyCategoryActives, value); }
		}
		private ObservableCollection<bool> _isServiceCategoryActives;
		public ObservableCollection<bool> IsServiceCategoryActives
		{
			get { return _isServiceCategoryActives; }
			set { SetProperty(ref _isServiceCategoryActives, value); }
		}

		/// <summary>
		/// Builds a new collection on every read. UpdateCategorySelection relies on this order when
		/// it maps each type to its index in IsNewlyCategoryActives. ServiceCategoryTypes below
		/// does the same for the service flags.
		/// </summary>
		public ObservableCollection<MenuCategoryType> NewlyCategoryTypes
		{
			get
			{
				return new ObservableCollection<MenuCategoryType>() { MenuCategoryType.NewlyALL, MenuCategoryType.NewlyGourmet, MenuCategoryType.NewlyShop, MenuCategoryType.NewlyService, MenuCategoryType.NewlyFav };
			}
		}
		public ObservableCollection<MenuCategoryType> ServiceCategoryTypes
		{
			get
			{
				return new ObservableCollection<MenuCategoryType>() { MenuCategoryType.ServiceFollowShop, MenuCategoryType.ServiceFollowCategory, MenuCategoryType.ServiceAll, MenuCategoryType.ServiceFav };
			}
		}
		private bool _isArticleListViewRefreshing;
		public bool IsArticleListViewRefreshing
		{
			get { return _isArticleListViewRefreshing; }
			set { SetProperty(ref _isArticleListViewRefreshing, value); }
		}

		//-----------------
		// ショップ一覧
		//-----------------
		private bool _isShopsListVisible = true;
		/// <summary>
		/// Starts true while IsShopsMapVisible starts false. toggleShopsMapVisible flips both, so
		/// they stay opposite unless something else sets one of them.
		/// </summary>
		public bool IsShopsListVisible
		{
			get { return _isShopsListVisible; }
			set { SetProperty(ref _isShopsListVisible, value); }
		}
		private bool _isShopsMapVisible;
		public bool IsShopsMapVisible
		{
			get { return _isShopsMapVisible; }
			set { SetProperty(ref _isShopsMapVisible, value); }
		}

		//-----------------
		// ショップの表示
		//-----------------
		private bool _isShopInfoVisible = true;
		/// <summary>
		/// Starts true so the shop info pane shows before ToggleShopVisibles is first called.
		/// </summary>
		public bool IsShopInfoVisible
		{
			get { return _isShopInfoVisible; }
			set { SetProperty(ref _isShopInfoVisible, value); }
		}

		private bool _isShopPhotoListVisible;
		public bool IsShopPhotoListVisible
		{
			get { return _isShopPhotoListVisible; }
			set { SetProperty(ref _isShopPhotoListVisible, value); }
		}
		private bool _isShopPhotoViewerVisible;
		public bool IsShopPhotoViewerVisible
		{
			get { return _isShopPhotoViewerVisible; }
			set { SetProperty(ref _isShopPhotoViewerVisible, value); }
		}
		private bool _isPhotoOneVisible;
		public bool IsPhotoOneVisible
		{
			get { return _isPhotoOneVisible; }
			set { SetProperty(ref _isPhotoOneVisible, value); }
		}
		private string _shopPhotoPageNumber;
		public string ShopPhotoPageNumber
		{
			get { return _shopPhotoPageNumber; }
			set { SetProperty(ref _shopPhotoPageNumber, value); }
		}

		private bool _isShopMapVisible;
		public bool IsShopMapVisible
		{
			get { return _isShopMapVisible; }
			set { SetProperty(ref _isShopMapVisible, value); }
		}

		//-----------------
		// ポイント
		//-----------------
		private GridLength _heightOfBarcodeAlert;
		public GridLength HeightOfBarcodeAlert
		{
			get { return _heightOfBarcodeAlert; }
			set { SetProperty(ref _heightOfBarcodeAlert, value); }
		}

		private GridLength _heightOfPointListView;
		public GridLength HeightOfPointListView
		{
			get { return _heightOfPointListView; }
			set { SetProperty(ref _heightOfPointListView, value); }
		}


		//-----------------
		// ランキングの表示
		//-----------------
		private int _widthOfRankingBarMax;
		public int WidthOfRankingBarMax
		{
			get { return _widthOfRankingBarMax; }
			set { SetProperty(ref _widthOfRankingBarMax, value); }
		}
		private int _widthOfRankingBar;
		public int WidthOfRankingBar
		{
			get { return _widthOfRankingBar; }
			set { SetProperty(ref _widthOfRankingBar, value); }
		}

		private Thickness _marginOfTextInRankingBar;
		public Thickness MarginOfTextInRankingBar
		{
			get { return _marginOfTextInRankingBar; }
			set { SetProperty(ref _marginOfTextInRankingBar, value); }
		}
		private TextAlignment _alignmentOfTextInRankingBar;
		public TextAlignment AlignmentOfTextInRankingBar
		{
			get { return _alignmentOfTextInRankingBar; }
			set { SetProperty(ref _alignmentOfTextInRankingBar, value); }
		}
		private Color _colorOfTextInRankingBar;
		public Color ColorOfTextInRankingBar
		{
			get { return _colorOfTextInRankingBar; }
			set { SetProperty(ref _colorOfTextInRankingBar, value); }
		}

		private Color _colorOfRankingName = CColor.ReverseTextBackground00;
		public Color ColorOfRankingName
		{
			get { return _colorOfRankingName; }
			set { SetProperty(ref _colorOfRankingName, value); }
		}
		private Color _colorOfRankingNameBackground = CColor.ReverseText00;
		public Color ColorOfRankingNameBackground
		{
			get { return _colorOfRankingNameBackground; }
			set { SetProperty(ref _colorOfRankingNameBackground, value); }
		}
		private Color _colorOfRankingBar = CColor.GraphBackground00;
		public Color ColorOfRankingBar
		{
			get { return _colorOfRankingBar; }
			set { SetProperty(ref _colorOfRankingBar, value); }
		}

		private ObservableCollection<GridLength> _heightOfRankInfos;
		/// <summary>
		/// The constructor fills this with 10 zero-height rows. UpdateContentsVisible replaces it
		/// with a 7-row layout on the ranking member screen and never resets it, so that layout
		/// stays until something assigns a new collection.
		/// </summary>
		public ObservableCollection<GridLength> HeightOfRankInfos 
		{
			get { return _heightOfRankInfos; }
			set { SetProperty(ref _heightOfRankInfos, value); }
		}

		//-----------------
		// ポイント画像
		//-----------------
		private ObservableCollection<ImageSource> _imagesLorlezoPoint1;
		/// <summary>
		/// Null means the matching property getter builds placeholder images on its next read.
		/// </summary>
		private ObservableCollection<ImageSource> _imagesLorlezoPoint2;
		
		//-----------------
		// テーマ特集
		//-----------------
		private bool _isLorlezoCreateBlogVisible;
		public bool IsLorlezoCreateBlogVisible
		{
			get { return _isLorlezoCreateBlogVisible; }
			set { SetProperty(ref _isLorlezoCreateBlogVisible, value); }
		}
		private bool _isLorlezoCreateWorkshopVisible;
		public bool IsLorlezoCreateWorkshopVisible
		{
			get { return _isLorlezoCreateWorkshopVisible; }
			set { SetProperty(ref _isLorlezoCreateWorkshopVisible, value); }
		}
		private bool _isLorlezoCreateChannelVisible;
		public bool IsLorlezoCreateChannelVisible
		{
			get { return _isLorlezoCreateChannelVisible; }
			set { SetProperty(ref _isLorlezoCreateChannelVisible, value); }
		}
		private bool _isLorlezoCreateBooksVisible;
		public bool IsLorlezoCreateBooksVisible
		{
			get { return _isLorlezoCreateBooksVisible; }
			set { SetProperty(ref _isLorlezoCreateBooksVisible, value); }
		}
		private bool _isLorlezoItemShinjukuVisible;
		public bool IsLorlezoItemShinjukuVisible
		{
			get { return _isLorlezoItemShinjukuVisible; }
			set { SetProperty(ref _isLorlezoItemShinjukuVisible, value); }
		}
		private bool _isLorlezoItemMachidaVisible;
		public bool IsLorlezoItemMachidaVisible
		{
			get { return _isLorlezoItemMachidaVisible; }
			set { SetProperty(ref _isLorlezoItemMachidaVisible, value); }
		}
		private bool _isLorlezoItemBuyerselectVisible;
		public bool IsLorlezoItemBuyerselectVisible
		{
			get { return _isLorlezoItemBuyerselectVisible; }
			set { SetProperty(ref _isLorlezoItemBuyerselectVisible, value); }
		}
		private bool _isLorlezoItemOnlineshopnewVisible;
		public bool IsLorlezoItemOnlineshopnewVisible
		{
			get { return _isLorlezoItemOnlineshopnewVisible; }
			set { SetProperty(ref _isLorlezoItemOnlineshopnewVisible, value); }
		}
		private bool _isLorlezoCreateBlogListVisible;
		public bool IsLorlezoCreateBlogListVisible
		{
			get { return _isLorlezoCreateBlogListVisible; }
			set { SetProperty(ref _isLorlezoCreateBlogListVisible, value); }
		}
		private bool _isLorlezoItemBlogListVisible;
		public bool IsLorlezoItemBlogListVisible
		{
			get { return _isLorlezoItemBlogListVisible; }
			set { SetProperty(ref _isLorlezoItemBlogListVisible, value); }
		}
		private GridLength _heightOfBlogTheme = new GridLength(0);
		/// <summary>
		/// Starts at zero, so the blog theme row is hidden until ToggleLorlezoBlogThemeVisibles
		/// shows it.
		/// </summary>
		public GridLength HeightOfBlogTheme
		{
			get { return _heightOfBlogTheme; }
			set { SetProperty(ref _heightOfBlogTheme, value); }
		}
		private string _parameterOfBlogTheme = "";
		public string ParameterOfBlogTheme
		{
			get { return _parameterOfBlogTheme; }
			set { SetProperty(ref _parameterOfBlogTheme, value); }
		}
		/// <summary>
		/// Builds the list lazily. When the backing field is null, the getter creates 20 copies of
		/// NoImageEmpty.png, converted to ImageSource through Xamarin.Forms' implicit string
		/// conversion. This count matches the 20 images loaded for a special login. Because the
		/// getter writes the field directly, this lazy fill raises no change notification.
		/// </summary>
		public ObservableCollection<ImageSource> ImagesLorlezoPoint1
		{
			get
			{
				if(_imagesLorlezoPoint1 != null)
				{
					return _imagesLorlezoPoint1;
				}
				_imagesLorlezoPoint1 = new ObservableCollection<ImageSource>();
				for(int c = 0; c < 20; c++)
				{
					_imagesLorlezoPoint1.Add("NoImageEmpty.png");
				} 
				return _imagesLorlezoPoint1;
			}
			set { SetProperty(ref _imagesLorlezoPoint1, value); }
		}
		/// <summary>
		/// Same lazy fill as ImagesLorlezoPoint1, with 10 placeholders to match the 10 images
		/// loaded for a non-special login.
		/// </summary>
		public ObservableCollection<ImageSource> ImagesLorlezoPoint2
		{
			get
			{
				if (_imagesLorlezoPoint2 != null)
				{
					return _imagesLorlezoPoint2;
				}
				_imagesLorlezoPoint2 = new ObservableCollection<ImageSource>();
				for (int c = 0; c < 10; c++)
				{
					_imagesLorlezoPoint2.Add("NoImageEmpty.png");
				}
				return _imagesLorlezoPoint2;
			}
			set { SetProperty(ref _imagesLorlezoPoint2, value); }
		}
		/// <summary>
		/// The flag counts set here (5 newly, 4 service) must match NewlyCategoryTypes and
		/// ServiceCategoryTypes, because bindings index the flags by category position.
		/// </summary>
		public MainContentManager()
		{
			Contents = new ObservableCollection<MainContent>();
			for (int c = 0; c < Max; c++)
			{
				MainContent _mainContent = new MainContent();
				_mainContent.IsVisible = false;
				Contents.Add(_mainContent);
			}
			HeightOfTopBars = new ObservableCollection<GridLength>();
			for (int c = 0; c < MaxTopBars; c++)
			{
				HeightOfTopBars.Add(HeightZero);
			}

			IsNewlyCategoryActives = new ObservableCollection<bool>();
			IsNewlyCategoryActives.Add(true);
			IsNewlyCategoryActives.Add(false);
			IsNewlyCategoryActives.Add(false);
			IsNewlyCategoryActives.Add(false);
			IsNewlyCategoryActives.Add(false);
			IsServiceCategoryActives = new ObservableCollection<bool>();
			IsServiceCategoryActives.Add(true);
			IsServiceCategoryActives.Add(false);
			IsServiceCategoryActives.Add(false);
			IsServiceCategoryActives.Add(false);

			//ランキング
			HeightOfRankInfos = new ObservableCollection<GridLength>();
			for (int c = 0; c < 10; c++)
			{
				HeightOfRankInfos.Add(HeightZero);
			}
		}


		/// <summary>
		/// Refreshes the layout from the data manager. The fields assigned first are inputs to both
		/// update calls at the end, so those calls must come after them.
		/// </summary>
		public void UpdateAll(IDataManager dataManager)
		{
			// MenuBar の新着・サービスのトグルのため
			if (IsServiceActive != dataManager.IsServiceActive)
			{
				// Written only when the value differs, so IsNewlyActive is recomputed only on a
				// real toggle and stays the inverse of IsServiceActive.
				IsServiceActive = dataManager.IsServiceActive;
				IsNewlyActive = !(IsServiceActive);
			}

			// screens には 新着、サービス、以外の、ショップ、ポイント、メンバーをいれる
			Screens = dataManager.Screens;
			CurrentScreenType = dataManager.CurrentScreenType;

			FollowMode = dataManager.SelectedService.ServiceDetail.FollowMode;

			// Any AppType other than StandardApp counts as special. For special apps, UpdateTopBar
			// hides rows 0 and 1 and always shows rows 2 and 3.
			bool isSpecialApp = false;
			if (dataManager.AppConfig.AppType != AppTypeForService.StandardApp)
			{
				isSpecialApp = true;
			}

			// UpdateTopBar runs first and UpdateContentsVisible second. Each reads
			// CurrentScreenType, and UpdateContentsVisible also reads Screens.
			UpdateTopBar(isSpecialApp, dataManager.AppConfig.AppId);
			UpdateContentsVisible(dataManager);
		}

		/// <summary>
		/// Pane slots follow Screens by index: slot s is shown when Screens[s] is the current
		/// screen, slot Max-2 (5) holds the news list shown when no screen is selected, and slot
		/// Max-1 (6) is a shared pane that stays on except for the Lorlezo member screen.
		/// </summary>
		private void UpdateContentsVisible(IDataManager dataManager)
		{
			// Starts with Max false entries. Only the slots chosen below become visible, and every
			// other slot is hidden.
			List<bool> visibles = new List<bool>();
			int PositionOnContentList;
			for (PositionOnContentList = 0; PositionOnContentList < Max; PositionOnContentList++)
			{
				visibles.Add(false);
			}

			//---------------------
			// visibleの更新
			//---------------------
			if (CurrentScreenType == null)
			{
				// 新着
				PositionOnContentList = Max-2;
				visibles[PositionOnContentList] = true;
			} else {
				int s, c;
				// Stops at the first screen whose type matches, so only one Screens-indexed slot
				// is shown. For example, with Screens [Top, ServiceArticles, ServiceShops] and
				// current type ServiceShops, slot 2 is shown. If nothing matches, none of the
				// indexed slots is shown.
				for (c = Screens.Count, s = 0; s < c; s++)
				{
					if (CurrentScreenType == Screens[s].ScreenType)
					{
						visibles[s] = true;
						break;
					}
				}
			}
			// other
			PositionOnContentList = Max-1;
			// The shared slot is switched on here and may be switched off again by the Lorlezo
			// check below.
			visibles[PositionOnContentList] = true;
			// Lorlezo hides the shared pane on its member page; the ranking rows below are set up
			// only for non-Lorlezo services with ranking enabled.
			if (dataManager.AppConfig.IsServiceLorlezo)
			{
				if (dataManager.AppConfig.IsServiceLorlezo)
				{
					if (CurrentScreenType == ScreenType.ServiceMember)
						visibles[PositionOnContentList] = false;
				}
			}
			else if (dataManager.SelectedService.ServiceDetail.IsRankEnable == IsEnable.Enable)
			{

				// The seven ranking rows are 1, 43, 1, 160, 30, 1 and Auto, in that order. The
				// result is assigned as a new collection so that the binding sees the change.
				if (CurrentScreenType == ScreenType.ServiceMember)
				{
					ObservableCollection<GridLength> _rankInfo = new ObservableCollection<GridLength>();
					_rankInfo.Add(new GridLength(1));
					_rankInfo.Add(new GridLength(43));
					_rankInfo.Add(new GridLength(1));
					_rankInfo.Add(new GridLength(160));
					_rankInfo.Add(new GridLength(30));
					_rankInfo.Add(new GridLength(1));
					_rankInfo.Add(GridLength.Auto);
					HeightOfRankInfos = _rankInfo;
				}
			}

			//---------------------
			// MainContent を取得
			//---------------------
			for (int p = 0; p < Max; p++)
			{
				// Writes only the slots whose state differs, so panes that keep their state are
				// left alone.
				if (Contents[p].IsVisible != visibles[p])
				{
					Contents[p].IsVisible = visibles[p];
				}
			}
		}

		/// <summary>
		/// Rebuilds all MaxTopBars row heights from zero. Rows 0 and 1 are the header for standard
		/// apps. Rows 2 and 3 show for special apps, and for standard apps only on the Top,
		/// ServiceMember, LorlezoHome and LorlezoMember screens. Rows 4 to 7 are the article and
		/// coupon filter rows. Row 8 is the shops list and row 9 a single shop. Row 10 is the thin
		/// row under rows 4 to 9. Row 11 is the Lorlezo create row and row 12 the Lorlezo item row.
		/// The method then resets the bar-item flags and sets them again from the screen type, or
		/// from appId when no screen is current.
		/// </summary>
		private void UpdateTopBar(bool isSpecialApp, AppId appId)
		{
			ObservableCollection<GridLength> _heightOfTopBars = new ObservableCollection<GridLength>();
			int edge;
			for (edge = 0; edge < MaxTopBars; edge++)
			{
				_heightOfTopBars.Add(HeightZero);
			}

			if (isSpecialApp)
			{
				_heightOfTopBars[0] = HeightZero;
				_heightOfTopBars[1] = HeightZero;
			}
			else
			{
				_heightOfTopBars[0] = Height44;
				_heightOfTopBars[1] = Height01;
			}

			if (isSpecialApp)
			{
				_heightOfTopBars[2] = Height44;
				_heightOfTopBars[3] = Height01;
			}
			else
			{
				
				if (CurrentScreenType != null && (
					CurrentScreenType == ScreenType.Top
					|| CurrentScreenType == ScreenType.ServiceMember
					|| CurrentScreenType == ScreenType.LorlezoHome
					|| CurrentScreenType == ScreenType.LorlezoMember)
					)
				{
					//通常、トップページまたは会員管理
					//飾りを置く
					_heightOfTopBars[2] = Height44;
					_heightOfTopBars[3] = Height01;
				}
			}

			if (CurrentScreenType != null)
			{
				// Example: a standard app on ServiceArticles with the service active and
				// FollowMode CategolyFollow gives row 0 = 44, row 1 = 1, row 6 = 44 and row 10 =
				// 1, with all other rows zero. With the service active and a follow mode other
				// than the three listed, no filter row shows and row 10 stays zero.
				if (CurrentScreenType == ScreenType.ServiceArticles || CurrentScreenType == ScreenType.ServiceCoupons)
				{
					//記事、クーポンページ
					if (IsServiceActive == false)
					{
						//新着
						_heightOfTopBars[4] = Height44;
						_heightOfTopBars[10] = Height01;
					} else if (FollowMode == FollowMode.ShopFollow)
					{
						//サービス時
						//お気に入りショップ時
						_heightOfTopBars[5] = Height44;
						_heightOfTopBars[10] = Height01;
					}
					else if (FollowMode == FollowMode.CategolyFollow)
					{
						//お気に入りカテゴリ時
						_heightOfTopBars[6] = Height44;
						_heightOfTopBars[10] = Height01;
					}
					else if (FollowMode == FollowMode.FollowAll)
					{
						//すべて
						_heightOfTopBars[7] = Height44;
						_heightOfTopBars[10] = Height01;
					}
				}

				if (CurrentScreenType == ScreenType.ServiceShops)
				{
					//　ショップ一覧
					_heightOfTopBars[8] = Height44;
					_heightOfTopBars[10] = Height01;
				}
				else if (CurrentScreenType == ScreenType.ServiceShop)
				{
					//　ショップ表示
					_heightOfTopBars[9] = Height44;
					_heightOfTopBars[10] = Height01;
				}
				// Lorlezo create clears rows 2 and 3 even for special apps and uses the 45-high
				// row 11 in their place.
				if (CurrentScreenType == ScreenType.LorlezoCreate)
				{
					// テーマ特集
					_heightOfTopBars[2] = HeightZero;
					_heightOfTopBars[3] = HeightZero;
					_heightOfTopBars[11] = Height45;
				}
				else if (CurrentScreenType == ScreenType.LorlezoItem)
				{
					// テーマ特集アイテム
					_heightOfTopBars[12] = Height44;
				}
			}
			HeightOfTopBars = _heightOfTopBars;
			// Reset all bar-item flags before the switch so a previous screen's layout never
			// carries over. IsBarItemsForLorrotix is not part of this reset.
			IsBarItemsPlacedOnTopBar = false;
			IsBarItemsForLorlezo = false;
			IsBarItemBarcodeSearch = false;
			MarginOfTitleOnTopBar = new Thickness(0, 0, 0, 0);
			IsTitlePlacedOnLeftOfTopBar = false;

			if (CurrentScreenType != null)
			{
				// Screen types with no case here leave every flag at the reset values set just
				// above.
				switch (CurrentScreenType)
				{
					case ScreenType.ServiceMember:             //独自
						if (appId == AppId.AppLorlezo)
						{
							IsBarItemsPlacedOnTopBar = true;
							IsBarItemsForLorlezo = true;

							IsTitlePlacedOnLeftOfTopBar = true;
							// A negative left margin of 70 moves the left-placed title that far to
							// the left.
							MarginOfTitleOnTopBar = new Thickness(-70, 0,0,0);
						}
						else if (appId == AppId.AppLorrotix)
						{
							IsBarItemsPlacedOnTopBar = true;
							IsBarItemsForLorrotix = true;
						}
						break;
					case ScreenType.LorlezoHome:
						IsBarItemsPlacedOnTopBar = true;
						IsBarItemBarcodeSearch = true;
						break;
					case ScreenType.LorlezoNotice:
					case ScreenType.LorlezoItem:
					case ScreenType.LorlezoCoupon:
						IsBarItemsPlacedOnTopBar = true;
						IsBarItemsForLorlezo = true;

						IsTitlePlacedOnLeftOfTopBar = true;
						MarginOfTitleOnTopBar = new Thickness(-70, 0, 0, 0);
						break;
					case ScreenType.LorrotixHome:
						IsBarItemsPlacedOnTopBar = true;
						IsBarItemsForLorrotix = true;
						IsBarItemBarcodeSearch = true;
						break;
					case ScreenType.LorrotixCollection:
					case ScreenType.LorrotixLab:
					case ScreenType.LorrotixNotice:
					case ScreenType.LorrotixCoupon:
						IsBarItemsPlacedOnTopBar = true;
						IsBarItemsForLorrotix = true;
						break;
				}
			}
			else
			{
				// With no screen selected, the flags follow the same per-app choice as the
				// ServiceMember case.
				if (appId == AppId.AppLorlezo)
				{
					IsBarItemsPlacedOnTopBar = true;
					IsBarItemsForLorlezo = true;

					IsTitlePlacedOnLeftOfTopBar = true;
					MarginOfTitleOnTopBar = new Thickness(-70, 0, 0, 0);
				}
				else if (appId == AppId.AppLorrotix)
				{
					IsBarItemsPlacedOnTopBar = true;
					IsBarItemsForLorrotix = true;
				}
			}

		}

		public void UpdateCategorySelection(MenuCategoryType categoryType)
		{
			// Fresh all-false lists, sized to the newly (5) and service (4) category counts.
			// Selecting a type from one group therefore clears every flag in the other group. A
			// type with no case here leaves all flags false. For example, ServiceAll gives service
			// flags [false, false, true, false] and all newly flags false.
			ObservableCollection<bool> _newlyCategories = new ObservableCollection<bool>() { false, false, false, false, false };
			ObservableCollection<bool> _serviceCategories = new ObservableCollection<bool>() { false, false, false, false };

			switch(categoryType)
			{
				case MenuCategoryType.NewlyALL:
					_newlyCategories[0] = true;
					break;
				case MenuCategoryType.NewlyGourmet:
					_newlyCategories[1] = true;
					break;
				case MenuCategoryType.NewlyShop:
					_newlyCategories[2] = true;
					break;
				case MenuCategoryType.NewlyService:
					_newlyCategories[3] = true;
					break;
				case MenuCategoryType.NewlyFav:
					_newlyCategories[4] = true;
					break;
				case MenuCategoryType.ServiceFollowShop:
					_serviceCategories[0] = true;
					break;
				case MenuCategoryType.ServiceFollowCategory:
					_serviceCategories[1] = true;
					break;
				case MenuCategoryType.ServiceAll:
					_serviceCategories[2] = true;
					break;
				case MenuCategoryType.ServiceFav:
					_serviceCategories[3] = true;
					break;
			}

			// Both lists are assigned whole, so each binding gets a single change notification.
			IsNewlyCategoryActives = _newlyCategories;
			IsServiceCategoryActives = _serviceCategories;
		}

		//--------------
		// ボトムバーのアイコン表示用
		//--------------
		public void CreateScreensOnTabBar(ObservableCollection<CScreen> screens)
		{

			// Fills all Max slots with ForTabEtc filler entries first. It then overwrites up to
			// the first Max-2 (5) slots with the given screens, so the last two slots are always
			// filler. For example, 3 screens fill slots 0 to 2 and leave slots 3 to 6 as filler,
			// while 8 screens use only the first 5. Each real entry gets its unselected image with
			// zero unread items, and UpdateTabSelection sets the real state later.
			ObservableCollection<CScreen> _screens = new ObservableCollection<CScreen>();

			for (int n = 0; n < Max; n++)
			{
				CScreen _screen = new CScreen();
				_screen.ForTabEtc = true;
				_screens.Add(_screen);
			}

			int count;
			count = screens.Count; ;
			if (count > Max - 2)
			{
				count = Max - 2;
			}
			bool tabSelected = false;
			for (int s = 0; s < count; s++)
			{
				CScreen _screen = screens[s];
				int unreadCount = 0;
				_screen.SetTabImageFileName(tabSelected, unreadCount);
				_screens[s] = _screen;
			}

			ScreensOnTabBar = _screens;
		}


		/// <summary>
		/// Refreshes every tab slot's selection and image. News types take newsUnreadCount, coupon
		/// types take couponsUnreadCount, and all other types take zero. Each slot is first set to
		/// unselected and then reselected if it matches. With no current screen, every ForTabEtc
		/// filler slot is selected. Otherwise only a non-filler slot whose type equals
		/// CurrentScreenType is selected.
		/// </summary>
		public void UpdateTabSelection(int newsUnreadCount, int couponsUnreadCount)
		{
			if (ScreensOnTabBar == null) { return; }

			for (int n = 0; n < Max; n++)
			{
				CScreen _screen = ScreensOnTabBar[n];
				int unreadCount = 0;
				switch (_screen.ScreenType)
				{
					case ScreenType.ServiceArticles:
					case ScreenType.LorlezoNotice:
					case ScreenType.LorrotixNotice:
						unreadCount = newsUnreadCount;
						break;
					case ScreenType.ServiceCoupons:
					case ScreenType.LorlezoCoupon:
					case ScreenType.LorrotixCoupon:
						unreadCount = couponsUnreadCount;
						break;
				}

				if (_screen.TabSelected)
				{
					_screen.TabSelected = false;
				}
				// Resetting the image before reselection makes a tab that was selected on the
				// previous call show its unselected image again.
				_screen.SetTabImageFileName(false, unreadCount);

				if (CurrentScreenType == null && _screen.ForTabEtc)
				{
					_screen.TabSelected = true;
					_screen.SetTabImageFileName(true, unreadCount);
				}
				else if (CurrentScreenType == _screen.ScreenType && !(_screen.ForTabEtc))
				{
					_screen.TabSelected = true;
					_screen.SetTabImageFileName(true, unreadCount);
				}
			}
		}


		//--------------------
		// MainContent内の Visibleトグル
		//--------------------
		public void toggleShopsMapVisible()
		{
			// Flips both flags together, so the list and the map stay mutually exclusive as long
			// as they start opposite.
			IsShopsListVisible = !(IsShopsListVisible);
			IsShopsMapVisible = !(IsShopsMapVisible);
		}

		/// <summary>
		/// For "info", "photo", "map" or "photoViewer", exactly one of the four shop panes is
		/// shown. Any other string, including null, hides all four. IsPhotoOneVisible is not
		/// touched here.
		/// </summary>
		public void ToggleShopVisibles(string param)
		{
			bool _isInfo = false;
			bool _isPhoto = false;
			bool _isMap = false;
			bool _isPhotoViewer = false;

			switch (param)
			{
				case "info":
					_isInfo = true;
					break;
				case "photo":
					_isPhoto = true;
					break;
				case "map":
					_isMap = true;
					break;
				case "photoViewer":
					_isPhotoViewer = true;
					break;
			}

			if(IsShopInfoVisible != _isInfo)
			{
				IsShopInfoVisible = _isInfo;
			}
			if(IsShopPhotoListVisible != _isPhoto)
			{
				IsShopPhotoListVisible = _isPhoto;
			}
			if(IsShopMapVisible != _isMap)
			{
				IsShopMapVisible = _isMap;
			}
			if(IsShopPhotoViewerVisible != _isPhotoViewer)
			{
				IsShopPhotoViewerVisible = _isPhotoViewer;
			}
		}

		/// <summary>
		/// photoIndex is zero-based and is shown one-based, with a culture group separator. For
		/// example, index 0 of 12 gives "1 / 12", and index 4 of 1234 gives "5 / 1,234" under an
		/// English culture. A count of zero or less clears the text.
		/// </summary>
		public void ChangeShopPhotoViewerPageingText(int photoIndex, int photoCount)
		{
			if(photoCount >= 1)
			{
				int number = photoIndex + 1;
				ShopPhotoPageNumber = string.Format("{0:#,0} / {1:#,0}", number, photoCount);
			} else
			{
				ShopPhotoPageNumber = "";
			}
		}

		public void ChangeHeightOfPointListView(int listCount)
		{
			// Uses 46 per list row plus 3. For example, 4 rows give 4 * 46 + 3 = 187, and an empty
			// list gives 3.
			int height = (listCount * 46) + 3;
			HeightOfPointListView = new GridLength(height);
		}

		/// <summary>
		/// Scales the bar to totalValue / maxValue of 298 units, after clamping a negative total to
		/// zero. The division is done in double and expects maxValue above zero. For example, total
		/// 150 and max 300 give a width of 149. When the total exceeds 40% of the max, the text
		/// sits right-aligned inside the bar: for 150 against a limit of 120, the right margin is
		/// 298 - 149 + 10 = 159. Otherwise the text sits left-aligned just past the bar: total 60
		/// of 300 gives a width of 59 and a left margin of (int)(59.6 + 5) = 64.
		/// </summary>
		public void ChangeWidthOfRankingBar(int totalValue, int maxValue)
		{
			if (totalValue < 0) { totalValue = 0; }
			double widthOfBarMax = 298.0;
			double widthOfBar = ((double)totalValue / (double)maxValue) * widthOfBarMax;

			WidthOfRankingBarMax = (int)widthOfBarMax;
			WidthOfRankingBar = (int)widthOfBar;

			if (((double)totalValue) > (((double)maxValue) * 0.4)) //文字
			{
				AlignmentOfTextInRankingBar = TextAlignment.End;
				MarginOfTextInRankingBar = new Thickness(0, 0, (int)(widthOfBarMax - widthOfBar + 10), 0);
				ColorOfTextInRankingBar = CColor.GraphTextP00;
			}
			else
			{
				AlignmentOfTextInRankingBar = TextAlignment.Start;
				MarginOfTextInRankingBar = new Thickness((int)(widthOfBar + 5), 0, 0, 0);
				ColorOfTextInRankingBar = CColor.GraphTextP01;  // 黒帯
			}
		}

		/// <summary>
		/// Replaces the 00 colour set from the field initializers with the 02 set when
		/// isAppLorrotix is true, and with the 01 set otherwise.
		/// </summary>
		public void ChangeColorInMemberPageForLorlezo(bool isAppLorrotix)
		{
			if (isAppLorrotix)
			{
				ColorOfRankingName = CColor.ReverseText02;
				ColorOfRankingNameBackground = CColor.ReverseTextBackground02;
				ColorOfRankingBar = CColor.GraphBackground02;
			} else
			{
				ColorOfRankingName = CColor.ReverseText01;
				ColorOfRankingNameBackground = CColor.ReverseTextBackground01;
				ColorOfRankingBar = CColor.GraphBackground01;
			}
		}

		/// <summary>
		/// Takes 30 off the display width for the inner width, adds a 4:3 height plus 20, widens
		/// the popup by 20, and sets the button height to 2/9 of the popup height. For example, a
		/// 360-wide display gives an inner width of 330, a height of 440 + 20 = 460, a popup width
		/// of 350 and a button height of (int)102.2 = 102.
		/// </summary>
		public void ChangePopupSize(double displayWidth)
		{
			double marginSum = 10;
			double popupWidthSum = displayWidth - marginSum - (marginSum * 2);
			double popupHeightSum = (popupWidthSum * 4 / 3) + (marginSum * 2);

			PopupHeight = popupHeightSum;
			PopupWidth = popupWidthSum + (marginSum * 2);
			ButtonHeightOnPopup = (int)(popupHeightSum * 2 / 9);
		}

		public void ChangeCarouselGridSize(double displayWidth)
		{
			//ウィンドウの横方向のサイズ=760
			//カルーセルグリッドの縦幅=470
			double heightOfCarousel = displayWidth * 470 / 760;
			HeightOfCarouselGrid = new GridLength(heightOfCarousel);
		}

		/// <summary>
		/// The first switch shows one of eight content panes for a known key. The second switch
		/// derives the list panes: "handmade" also shows the create blog list, and "shinjuku",
		/// "machida" or "buyerselect" show the item blog list. For example, "machida" leaves only
		/// IsLorlezoItemMachidaVisible and IsLorlezoItemBlogListVisible true. "onlineshopnew" shows
		/// its own pane with no list, and any unknown key hides everything.
		/// </summary>
		public void ToggleLorlezoContentVisibles(string param)
		{
			bool _isHandMade = false;
			bool _isWorkshop = false;
			bool _isChannel = false;
			bool _isBooks = false;
			bool _isShinjuku = false;
			bool _isMachida = false;
			bool _isBuyerselect = false;
			bool _isOnlineshopnew = false;
			switch (param)
			{
				case "handmade":
					_isHandMade = true;
					break;
				case "workshop":
					_isWorkshop = true;
					break;
				case "channel":
					_isChannel = true;
					break;
				case "books":
					_isBooks = true;
					break;
				case "shinjuku":
					_isShinjuku = true;
					break;
				case "machida":
					_isMachida = true;
					break;
				case "buyerselect":
					_isBuyerselect = true;
					break;
				case "onlineshopnew":
					_isOnlineshopnew = true;
					break;
			}

			var _isBlogList = false;
			var _isItem = false;
			switch (param)
			{
				case "handmade":
					_isBlogList = true;
					break;
				case "shinjuku":
				case "machida":
				case "buyerselect":
					_isItem = true;
					break;
			}

			if (IsLorlezoCreateBlogVisible != _isHandMade)
			{
				IsLorlezoCreateBlogVisible = _isHandMade;
			}
			if (IsLorlezoCreateWorkshopVisible != _isWorkshop)
			{
				IsLorlezoCreateWorkshopVisible = _isWorkshop;
			}
			if (IsLorlezoCreateChannelVisible != _isChannel)
			{
				IsLorlezoCreateChannelVisible = _isChannel;
			}
			if (IsLorlezoCreateBooksVisible != _isBooks)
			{
				IsLorlezoCreateBooksVisible = _isBooks;
			}
			if (IsLorlezoItemShinjukuVisible != _isShinjuku)
			{
				IsLorlezoItemShinjukuVisible = _isShinjuku;
			}
			if (IsLorlezoItemMachidaVisible != _isMachida)
			{
				IsLorlezoItemMachidaVisible = _isMachida;
			}
			if (IsLorlezoItemBuyerselectVisible != _isBuyerselect)
			{
				IsLorlezoItemBuyerselectVisible = _isBuyerselect;
			}
			if (IsLorlezoItemOnlineshopnewVisible != _isOnlineshopnew)
			{
				IsLorlezoItemOnlineshopnewVisible = _isOnlineshopnew;
			}
			if (IsLorlezoCreateBlogListVisible != _isBlogList)
			{
				IsLorlezoCreateBlogListVisible = _isBlogList;
			}
			if (IsLorlezoItemBlogListVisible != _isItem)
			{
				IsLorlezoItemBlogListVisible = _isItem;
			}
		}

		/// <summary>
		/// HandMade and Collection show the 45-high theme row with the matching parameter string.
		/// Every other class hides the row and empties the parameter. "handmade" is also a key
		/// accepted by ToggleLorlezoContentVisibles.
		/// </summary>
		public void ToggleLorlezoBlogThemeVisibles(BlogArticleClass blogArticleClass)
		{
			if(blogArticleClass == BlogArticleClass.HandMade)
			{
				HeightOfBlogTheme = Height45;
				ParameterOfBlogTheme = "handmade";
			}
			else if (blogArticleClass == BlogArticleClass.Collection)
			{
				HeightOfBlogTheme = Height45;
				ParameterOfBlogTheme = "collection";
			}
			else {
				HeightOfBlogTheme = HeightZero;
				ParameterOfBlogTheme = "";
            }
        }

		public void LoadImagesOfLorlezoPointIfScreenTypeMember(IDataManager dataManager, ScreenType? screenType)
		{
			// The memory value is read before the Lorlezo check, so the platform service is
			// queried even when no images load.
			int deviceMemmory = DependencyService.Get<IPlatformService>().DeviceMemmory;
			// Non-Lorlezo services return here and leave both image lists as they were.
			if (!(dataManager.AppConfig.IsServiceLorlezo))
			{
				return;
			}

			if (screenType != ScreenType.ServiceMember)
			{
				// Setting null raises a change notification, and the next read of either property
				// then rebuilds its placeholder list in the getter.
				ImagesLorlezoPoint1 = null;
				ImagesLorlezoPoint2 = null;
				return;
			}

			ObservableCollection<ImageSource> imageSourcesLorlezoPointTmp1 = new ObservableCollection<ImageSource>();

			// Above 384 the full-size image names are used. At 384 or below the names with the "s"
			// suffix are used.
			if (deviceMemmory > 384)
			{
				// A special login fills ImagesLorlezoPoint1 with 20 images. Otherwise
				// ImagesLorlezoPoint2 gets 10 images. Only one list is replaced on each call, and
				// the other keeps whatever it already held.
				if (dataManager.IsSpecialLogin)
				{
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_001.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_002.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_003.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_004.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_005.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_006.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_007.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_008.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_009.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_010.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_011.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_012.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_013.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_014.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_015.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_016.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_017.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_018.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_019.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01_020.jpg");
					ImagesLorlezoPoint1 = imageSourcesLorlezoPointTmp1;
				}
				else
				{
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02_001.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02_002.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02_003.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02_004.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02_005.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02_006.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02_007.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02_008.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02_009.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02_010.jpg");
					ImagesLorlezoPoint2 = imageSourcesLorlezoPointTmp1;
				}
			}
			else
			{
				if (dataManager.IsSpecialLogin)
				{
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_001.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_002.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_003.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_004.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_005.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_006.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_007.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_008.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_009.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_010.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_011.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_012.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_013.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_014.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_015.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_016.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_017.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_018.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_019.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint01s_020.jpg");
					ImagesLorlezoPoint1 = imageSourcesLorlezoPointTmp1;
				}
				else
				{
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02s_001.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02s_002.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02s_003.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02s_004.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02s_005.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02s_006.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02s_007.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02s_008.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02s_009.jpg");
					imageSourcesLorlezoPointTmp1.Add("Lorlezopoint02s_010.jpg");
					ImagesLorlezoPoint2 = imageSourcesLorlezoPointTmp1;
				}
			}
		}

	}
}
