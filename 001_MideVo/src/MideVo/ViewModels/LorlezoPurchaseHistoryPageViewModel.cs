/*
 * Lists the user's purchase history in two tabs, in-store purchases and online orders, held in
 * DataManager.PurchaseShopHistory and DataManager.PurchaseEcHistory. CChangeHistory switches the
 * tab's visibility, header and message-row heights, then loads the first page. The item-appearing
 * commands load the next page when the last row of a list comes into view. Both loaders share
 * IsActivityIndicator as a busy flag, so only one fetch runs at a time across both tabs. Tapping a
 * row navigates to the detail page with that row's key in the query string.
 */
using MideVo.Utilities;
using MideVo.Models;
using FenmeTra;
using Prism.Commands;
using Prism.Common;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Linq;
using Xamarin.Forms;
using System.Threading.Tasks;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;

namespace MideVo.ViewModels
{
	public class LorlezoPurchaseHistoryPageViewModel : ViewModelBase
	{
		/// <summary>
		/// Limits the automatic shop load to the first arrival. Coming back from the detail page
		/// keeps the current tab and lists as they were.
		/// </summary>
		private bool isAlreadyDesplayed = false;

        /// <summary>
        /// The shop tab is visible by default, matching HeaderTitle's default. So the first
        /// CChangeHistory("shop") skips the layout switch and goes straight to loading.
        /// </summary>
        private bool _isVisibleShop = true;
        public bool IsVisibleShop
        {
            get => _isVisibleShop;
            set => SetProperty(ref _isVisibleShop, value);
        }

        private bool _isVisibleEc = false;
        public bool IsVisibleEc
        {
            get => _isVisibleEc;
            set => SetProperty(ref _isVisibleEc, value);
        }

        private bool _isVisibleMessageCountZeo = false;
        public bool IsVisibleMessageCountZeo
        {
            get => _isVisibleMessageCountZeo;
            set => SetProperty(ref _isVisibleMessageCountZeo, value);
        }

        private string _headerTitle = "日時と店舗";
        public string HeaderTitle
        {
            get => _headerTitle;
            set => SetProperty(ref _headerTitle, value);
        }

        /// <summary>
        /// Row heights for the message text and its border: both are 0 on the shop tab, and Auto
        /// and 3 on the online tab.
        /// </summary>
        private GridLength _heightOfMdmessageText;
        public GridLength HeightOfMdmessageText
        {
            get => _heightOfMdmessageText;
            set => SetProperty(ref _heightOfMdmessageText, value);
        }

        private GridLength _heightOfMdmessageBorder;
        public GridLength HeightOfMdmessageBorder
        {
            get => _heightOfMdmessageBorder;
            set => SetProperty(ref _heightOfMdmessageBorder, value);
        }
        public DelegateCommand<string> CommandChangeHistory { get; set; }
        public DelegateCommand<CDorrenorPurchaseShopHistoryInfos> CommandItemAppearingInPurchases { get; set; }
        public DelegateCommand<CDorrenorPurchaseEcHistoryInfos> CommandItemAppearingInECSalesList { get; set; }
        public DelegateCommand<CDorrenorPurchaseShopHistoryInfos> CommandMoveToHistoryDetailShop { get; set; }
        public DelegateCommand<CDorrenorPurchaseEcHistoryInfos> CommandMoveToHistoryDetailEc { get; set; }
        public LorlezoPurchaseHistoryPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewModel [ LorlezoPurchaseHistoryPageViewModel ] コンストラクタ -------------------------------------------------------- ");

            Title = "購入履歴";

            CommandChangeHistory = new DelegateCommand<string>(CChangeHistory);
            CommandItemAppearingInPurchases = new DelegateCommand<CDorrenorPurchaseShopHistoryInfos>(CGetNextShopHistory);
            CommandItemAppearingInECSalesList = new DelegateCommand<CDorrenorPurchaseEcHistoryInfos>(CGetNextEcHistory);
            CommandMoveToHistoryDetailShop = new DelegateCommand<CDorrenorPurchaseShopHistoryInfos>(CMoveToHistoryDetailShop);
            CommandMoveToHistoryDetailEc = new DelegateCommand<CDorrenorPurchaseEcHistoryInfos>(CMoveToHistoryDetailEc);

            var trackingInfo = new TrackingInfo(null, TrackingManager.OtherPurchaseHistory00);
            TrackingManager.SendTrackingInfo(trackingInfo);
        }
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            DataManager.forDebug("ViewModel [ LorlezoPurchaseHistoryPageViewModel ] OnNavigatedTo() 遷移後の画面表示のタイミング");

            if (!isAlreadyDesplayed)
            {
                CommandChangeHistory.Execute("shop");
                isAlreadyDesplayed = true;
            }
        }

        /// <summary>
        /// isGetNextPage is passed straight to GetPurchaseShopHistoryAsync. Callers pass false when
        /// opening the tab and true when the last row appears.
        /// </summary>
        private async Task GetPurchaseShopHistory(bool isGetNextPage)
        {
            // Returns at once if any fetch, shop or online, is running. A scroll event during a
            // load is dropped, not queued.
            if (IsActivityIndicator)
            {
                return;
            }

            IsActivityIndicator = true;
            IsVisibleMessageCountZeo = false;

            // 初回処理
            if (DataManager.PurchaseShopHistory == null)
            {
                // The history object is created on first use and kept in DataManager. Later loads,
                // later visits and the detail page all read this same object.
                var PurchaseShopHistory = new CDorrenorPurchaseShopHistory();
                DataManager.PurchaseShopHistory = PurchaseShopHistory;
            }

            Result result = await DataManager.PurchaseShopHistory.GetPurchaseShopHistoryAsync(isGetNextPage);

            // ここまでだと時間が短かすぎて見えないので少し長く表示
            await Task.Delay(300);
            // The indicator is cleared before the result is checked, so it is also cleared when
            // the call fails.
            IsActivityIndicator = false;

            if (result != Result.Success)
            {
                string message = Message.MessageWithResult(result);
                Device.BeginInvokeOnMainThread(async () => await DisplayAlertAsync("", message, "OK"));
            }
            else
            {
                IsVisibleMessageCountZeo = false;
                // The empty-list message is decided only after success. A failure leaves it hidden
                // because it was cleared at the start.
                if (DataManager.PurchaseShopHistory.Purchases.Count == 0)
                {
                    IsVisibleMessageCountZeo = true;
                }
            }
        }
        /// <summary>
        /// Same steps as the shop loader, applied to online orders and ECSalesList.
        /// </summary>
        private async Task GetPurchaseEcHistory(bool isGetNextPage)
        {
            if (IsActivityIndicator)
            {
                return;
            }

            IsActivityIndicator = true;
            IsVisibleMessageCountZeo = false;

            // 初回処理
            if (DataManager.PurchaseEcHistory == null)
            {
                var PurchaseEcHistory = new CDorrenorPurchaseEcHistory();
                DataManager.PurchaseEcHistory = PurchaseEcHistory;
            }

            Result result = await DataManager.PurchaseEcHistory.GetPurchaseEcHistoryAsync(isGetNextPage);

            // ここまでだと時間が短かすぎて見えないので少し長く表示
            await Task.Delay(300);
            IsActivityIndicator = false;

            if (result != Result.Success)
            {
                string message = Message.MessageWithResult(result);
                Device.BeginInvokeOnMainThread(async () => await DisplayAlertAsync("", message, "OK"));
            }
            else
            {
                // 初期状態ではGrididemは0だが後で作ってしまっていたらメッセージだけ非表示にする
                IsVisibleMessageCountZeo = false;
                if (DataManager.PurchaseEcHistory.ECSalesList.Count == 0)
                {
                    IsVisibleMessageCountZeo = true;
                }
            }
        }
        // 購入先（店舗とネット）の切り替え
        public async void CChangeHistory(string param)
        {
            // The layout changes only when the tab actually switches, but the fetch runs every
            // time. Tapping the active tab therefore reloads its first page.
            if (param == "shop")
            {
                if (IsVisibleShop == false)
                {
                    HeightOfMdmessageText = new GridLength(0);
                    HeightOfMdmessageBorder = new GridLength(0);
                    IsVisibleShop = true;
                    IsVisibleEc = false;
                    HeaderTitle = "日時と店舗";
                }
                await GetPurchaseShopHistory(false);    // 取得
            }
            else if (param == "ec")
            {
                if (IsVisibleEc == false)
                {
                    HeightOfMdmessageText = GridLength.Auto;
                    HeightOfMdmessageBorder = new GridLength(3);
                    IsVisibleShop = false;
                    IsVisibleEc = true;
                    HeaderTitle = "注文日と状況";
                }
                await GetPurchaseEcHistory(false);    // 取得
            }
        }
        // 購入履歴（店舗）の次ページの取得
        public async void CGetNextShopHistory(CDorrenorPurchaseShopHistoryInfos infos)
        {
            DataManager.forDebug("ViewModel [ LorlezoPurchaseHistoryPageViewModel ] CGetNextShopHistory()");
            // The Count check keeps Last() from throwing on an empty list. Only the last row
            // triggers paging: with 20 rows loaded, only the 20th row appearing fetches more.
            if (DataManager.PurchaseShopHistory.Purchases.Count > 0 && infos == DataManager.PurchaseShopHistory.Purchases.Last())
            {
                await GetPurchaseShopHistory(true);
            }
        }
        // 購入履歴（WEB）の次ページの取得
        public async void CGetNextEcHistory(CDorrenorPurchaseEcHistoryInfos infos)
        {
            DataManager.forDebug("ViewModel [ LorlezoPurchaseHistoryPageViewModel ] CGetNextEcHistory()");
            // Same last-row rule for the online order list.
            if (DataManager.PurchaseEcHistory.ECSalesList.Count > 0 && infos == DataManager.PurchaseEcHistory.ECSalesList.Last())
            {
                await GetPurchaseEcHistory(true);
            }
        }

        // 購入履歴詳細（店舗）への移動
        public async void CMoveToHistoryDetailShop(CDorrenorPurchaseShopHistoryInfos infos)
        {
            DataManager.forDebug("ViewModel [ LorlezoPurchaseHistoryPageViewModel ] CMoveToHistoryDetailShop()");
            // The detail page reads SrcKeys back as "shopSrcKeys" and looks it up in this same
            // list.
            await NavigationService.NavigateAsync("LorlezoPurchaseHistoryDetailPage?shopSrcKeys=" + infos.SrcKeys);
        }
        // 購入履歴詳細（ネット通販）への移動
        public async void CMoveToHistoryDetailEc(CDorrenorPurchaseEcHistoryInfos infos)
        {
            DataManager.forDebug("ViewModel [ LorlezoPurchaseHistoryPageViewModel ] CMoveToHistoryDetailEc()");
            // The detail page reads OrderId back as "ecOrderId".
            await NavigationService.NavigateAsync("LorlezoPurchaseHistoryDetailPage?ecOrderId=" + infos.OrderId);
        }
    }
}
