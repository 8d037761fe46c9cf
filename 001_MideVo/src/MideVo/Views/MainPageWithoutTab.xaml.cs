/*
 * Builds the page's only content view on first appearance and places it in the ContentView
 * container from the XAML. The flow runs from the Appearing handler to DataManager.Load and then
 * to GetContentView. GetContentView reads the loaded DataManager state to turn the selected
 * screen's type into one view: a native view for service and app screens, or ContentViewWeb given
 * the screen's Uri for link-style screens. Load must run before GetContentView, because the
 * mapping reads SelectedScreenOnModal and AppConfig from the loaded data.
 */
using System;
using System.Net.Http;
using System.Xml.Serialization;

using MideVo.Models;
using MideVo.Views.Controls;
using MideVo.Views.MainPageContents;
using FenmeTra;
using Newtonsoft.Json;
using Prism;
using Prism.Ioc;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
	public partial class MainPageWithoutTab : ContentPage {


		/// <summary>
		/// Guards the one-time setup, because Xamarin.Forms raises Appearing each time the page
		/// becomes visible again, not only the first time.
		/// </summary>
		private bool IsLoadedView { get; set; } = false;

		/// <summary>
		/// Each page instance owns its own DataManager, and its properties are only meaningful
		/// after Load has run in PageAppearing.
		/// </summary>
		private DataManager DataManager { get; set; } = new DataManager();


		//===================================================================================
		public MainPageWithoutTab()
		{
			InitializeComponent();
			// Hides the bar a hosting NavigationPage would otherwise draw, so the chosen content
			// view fills the page.
			NavigationPage.SetHasNavigationBar(this, false);
	
		}


		//----------------------------------------------------------------------
		private void PageAppearing(object sender, EventArgs e)
		{

			// Without this check, every reappearance would reload the data and add another view
			// beside the first one.
			if (!IsLoadedView) {
				// The flag is set before Load, so if Load throws, later appearances skip the setup
				// rather than retrying it.
				IsLoadedView = true;

				DataManager.Load();

				// The added view is picked from the screen selected in the loaded data; it is
				// added once and never swapped for the rest of the page's life.
				ContentView.Children.Add(GetContentView(DataManager.SelectedScreenOnModal));

			}

		}


		//----------------------------------------------------------------------
		private ContentView GetContentView(CScreen screen)
		{

			// This empty ContentView is returned when the switch has no case for the type, so an
			// unlisted screen type gives a blank area rather than an error. The screen itself must
			// not be null, since its ScreenType is read next.
			ContentView result = new ContentView();

			switch (screen.ScreenType) {

				case ScreenType.ServiceMember:
					// The member screen is the only case that also checks app configuration. With
					// IsServiceLorlezo true it uses the Lorlezo member view, otherwise the generic
					// one.
					if (DataManager.AppConfig.IsServiceLorlezo)
					{
						result = new LorlezoContentViewMember();
					}
					else
					{
						result = new ContentViewMember();
					}
					break;
				// Each generic service screen type maps to its own dedicated native view.
				case ScreenType.ServiceHome:
					result = new ContentViewHome();
					break;
				case ScreenType.ServiceArticles:
					result = new ContentViewNews();
					break;
				case ScreenType.ServiceCoupons:
					result = new ContentViewCoupons();
					break;
				case ScreenType.ServiceShops:
					result = new ContentViewShops();
					break;
				case ScreenType.ServiceShop:
					result = new ContentViewShop();
					break;
				case ScreenType.ServiceBlogs:
					result = new ContentViewBlogs();
					break;

				// All web-style types share one view that takes only the screen's Uri, so they
				// differ only by the address configured for each screen.
				case ScreenType.WebBlog:
				case ScreenType.WebEvent:
				case ScreenType.WebMenu:
				case ScreenType.WebCatalog:
				case ScreenType.WebOnlineShop:
				case ScreenType.WebResarvation:
				case ScreenType.WebRecruit:
				case ScreenType.WebHomePage:
				case ScreenType.WebSite:
				case ScreenType.WebInfomation:
				case ScreenType.WebRanking:
				case ScreenType.WebFacebook:
				case ScreenType.WebTwitter:
				case ScreenType.WebInstagram:
					// A null or wrong Uri on the screen reaches ContentViewWeb unchanged, since no
					// check is made here.
					result = new ContentViewWeb(screen.Uri);
					break;

				// Several Lorlezo and Lorrotix types reuse the generic home, news and blog views,
				// so changes to those views reach these screens as well.
				case ScreenType.LorlezoHome: result = new ContentViewHome(); break;
				case ScreenType.LorlezoNotice: result = new ContentViewNews(); break;
				case ScreenType.LorlezoCreate: result = new LorlezoContentViewCreate(); break; 
				case ScreenType.LorlezoItem: result = new LorlezoContentViewItem(); break; 
				case ScreenType.LorlezoCoupon: result = new LorlezoContentViewCoupons(); break; 
				case ScreenType.LorlezoFavorite: result = new ContentViewBlogs(); break; 
				case ScreenType.LorlezoProductBarcodeRead: result = new LorlezoContentViewProductReader(); break; 
				case ScreenType.LorlezoOfficialBlog: result = new ContentViewBlogs(); break; 
				case ScreenType.LorlezoNews: result = new LorlezoContentViewNews(); break; 
				// From here, each Lorlezo social, guide, policy and contact screen is a web view
				// built from screen.Uri, just like the generic web types above.
				case ScreenType.LorlezoOfficialTwitter: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorlezoCosplayTwitter: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorlezoInstagram: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorlezoFacebook: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorlezoYouTube: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorlezoShopList: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorlezoLargeOrder: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorlezoShoppingGuide: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorlezoBtHandicraft: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorlezoBtLingerie: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorlezoCompanyProfile: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorlezoRecruit: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorlezoHowToUse: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorlezoTermsOfApp: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorlezoPrivacyPolicy: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorlezoContactUs: result = new ContentViewWeb(screen.Uri); break;
				// Version info shows the home view here, while the Lorrotix version info further
				// down opens screen.Uri in a web view.
				case ScreenType.LorlezoVersionInfo: result = new ContentViewHome(); break; 

				// The Lorrotix cases follow the same pattern as Lorlezo: shared native views for
				// home, notices and blog-like lists, and web views for information pages.
				case ScreenType.LorrotixHome: result = new ContentViewHome(); break;
				case ScreenType.LorrotixCollection: result = new ContentViewBlogs(); break;
				case ScreenType.LorrotixLab: result = new ContentViewBlogs(); break;
				case ScreenType.LorrotixNotice: result = new ContentViewNews(); break;
				// Lorrotix coupons and barcode reading use the Lorlezo views, so those views
				// serve both services.
				case ScreenType.LorrotixCoupon: result = new LorlezoContentViewCoupons(); break;  
				case ScreenType.LorrotixFavorite: result = new ContentViewBlogs(); break; 
				case ScreenType.LorrotixOfficialBlog: result = new ContentViewBlogs(); break; 
				case ScreenType.LorrotixNews: result = new LorlezoContentViewNews(); break; 
				// Weekly ranking and private chart both show the generic home view, not a separate
				// ranking view.
				case ScreenType.LorrotixWeeklyRanking: result = new ContentViewHome(); break; 
				case ScreenType.LorrotixPrivateChart: result = new ContentViewHome(); break; 
				// All Lorrotix social, guide, policy and contact screens below, version info
				// included, open screen.Uri in the shared web view.
				case ScreenType.LorrotixInstagram: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorrotixFacebook: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorrotixGlamorByAnteTwitter: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorrotixGlamorByAnteLine: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorrotixSizeList: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorrotixHowToAttach: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorrotixMaintenance: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorrotixHowToMeasure: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorrotixItemGuide: result = new ContentViewWeb(screen.Uri); break; 
				case ScreenType.LorrotixShopList: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorrotixBtHandicraft: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorrotixBtLingerie: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorrotixCompanyProfile: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorrotixRecruit: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorrotixHowToUse: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorrotixTermsOfApp: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorrotixPrivacyPolicy: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorrotixContactUs: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorrotixVersionInfo: result = new ContentViewWeb(screen.Uri); break;
				case ScreenType.LorrotixProductBarcodeRead: result = new LorlezoContentViewProductReader(); break; 
			}

			// Exactly one view is returned per call, and PageAppearing adds it as the page's sole
			// content.
			return result;

		}

	}
}
