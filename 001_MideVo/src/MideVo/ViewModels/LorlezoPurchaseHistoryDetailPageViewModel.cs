/*
 * Shows one purchase record, either an in-store purchase or an online order, picked by the
 * navigation parameter the history list page sends. OnNavigatedTo finds the record by key in the
 * lists DataManager already holds and stores it in ShopHistoryInfos or EcHistoryInfos. It then
 * runs CommandChangeHistory, which switches the visible section and sets IsHistoryNormal. The
 * per-item commands open a product page in a web view through the base CommandOpenToWebpage. Store
 * items first fetch the product by item code to learn its path, while online items already carry
 * it; when no path is found a "not found" alert appears instead.
 */
using MideVo.Utilities;
using MideVo.Models;
using FenmeTra;
using Prism.Commands;
using Prism.Common;
using Prism.Navigation;
using Prism.Services;
using System.Threading.Tasks;
using Xamarin.Forms;
using System;

namespace MideVo.ViewModels
{
	public class LorlezoPurchaseHistoryDetailPageViewModel : ViewModelBase
	{
#region public
        private CDorrenorPurchaseShopHistoryInfos _shopHistoryInfos;
        public CDorrenorPurchaseShopHistoryInfos ShopHistoryInfos
        {
            get => _shopHistoryInfos;
            set => SetProperty(ref _shopHistoryInfos, value);
        }

        private CDorrenorPurchaseEcHistoryInfos _ecHistoryInfos;
        public CDorrenorPurchaseEcHistoryInfos EcHistoryInfos
        {
            get => _ecHistoryInfos;
            set => SetProperty(ref _ecHistoryInfos, value);
        }

        /// <summary>
        /// IsVisibleShop and IsVisibleEc are set as an opposite pair by CChangeHistory. Both start
        /// false, so neither section shows until a record has been loaded.
        /// </summary>
        private bool _isVisibleShop = false;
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

        private bool _isHistoryNormal = false;    // true : 取消以外、 false : 取消
        public bool IsHistoryNormal
        {
            get => _isHistoryNormal;
            set => SetProperty(ref _isHistoryNormal, value);
        }

        /// <summary>
        /// Takes "shop" or "ec"; any other string leaves the visibility flags as they are.
        /// </summary>
        public DelegateCommand<string> CommandChangeHistory { get; set; }
        public DelegateCommand<CDorrenorPurchaseShopHistoryDetail> CommandOpneToOnlineShopForShop { get; set; }
        public DelegateCommand<CDorrenorPurchaseEcHistoryDetail> CommandOpneToOnlineShopForEc { get; set; }
#endregion

#region briack
        /// <summary>
        /// The commands are built here because OnNavigatedTo executes CommandChangeHistory right
        /// after the record is found.
        /// </summary>
        public LorlezoPurchaseHistoryDetailPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewModel [ LorlezoPurchaseHistoryDetailPageViewModel ] コンストラクタ -------------------------------------------------------- ");

            Title = "購入履歴（詳細）";

            CommandChangeHistory = new DelegateCommand<string>(CChangeHistory);
            CommandOpneToOnlineShopForShop = new DelegateCommand<CDorrenorPurchaseShopHistoryDetail>(COpenToOnlineShopForShop);
            CommandOpneToOnlineShopForEc = new DelegateCommand<CDorrenorPurchaseEcHistoryDetail>(COpenToOnlineShopForEc);
            var trackingInfo = new TrackingInfo(null, TrackingManager.OtherPurchaseHistory00);
            TrackingManager.SendTrackingInfo(trackingInfo);
        }
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            DataManager.forDebug("ViewModel [ LorlezoPurchaseHistoryDetailPageViewModel ] OnNavigatedTo() 遷移後の画面表示のタイミング");

            string key;
            // "shopSrcKeys" is checked first, so if both keys were present only the store record
            // would load.
            if (parameters.ContainsKey("shopSrcKeys"))
            {
                key = (string)parameters["shopSrcKeys"];
                // Linear search where the first match wins. It reads the list the history page
                // filled, so the key must be one taken from that list.
                foreach (var info in DataManager.PurchaseShopHistory.Purchases)
                {
                    if (key == info.SrcKeys)
                    {
                        ShopHistoryInfos = info;
                        break;
                    }
                }
                ShopHistoryInfos.Log();
                // Runs after the assignment because CChangeHistory reads ShopHistoryInfos.TrnMode.
                CommandChangeHistory.Execute("shop");
            }
            else if (parameters.ContainsKey("ecOrderId"))
            {
                key = (string)parameters["ecOrderId"];
                // Matches on OrderId, the value the history page puts in the ecOrderId parameter.
                foreach (var info in DataManager.PurchaseEcHistory.ECSalesList)
                {
                    if (key == info.OrderId)
                    {
                        EcHistoryInfos = info;
                        break;
                    }
                }
                EcHistoryInfos.Log();
                CommandChangeHistory.Execute("ec");
            }
         }
 #endregion

#region private
        /// <summary>
        /// Posts the alert to the main thread without awaiting it, so the caller continues at once.
        /// </summary>
        private void DisplayAlertNoUri()
        {
            Device.BeginInvokeOnMainThread(async () => await DisplayAlertAsync("", "該当の商品が見つかりませんでした。", "OK"));
        }
#endregion

#region commands
        public void CChangeHistory(string param)
        {
            if (param == "shop")
            {
                IsVisibleShop = true;
                IsVisibleEc = false;
                // TrnMode 2 is the only value that makes IsHistoryNormal false, which the field's
                // note marks as a cancellation. For example, TrnMode 1 shows as normal.
                if (ShopHistoryInfos.TrnMode == 2)
                {
                    IsHistoryNormal = false;
                }
                else
                {
                    IsHistoryNormal = true;
                }
            }
            else if (param == "ec")
            {
                IsVisibleShop = false;
                IsVisibleEc = true;
                // Online orders are always shown as normal, whatever their data holds.
                IsHistoryNormal = true;
            }
            DataManager.forDebug("ViewModel [ LorlezoPurchaseHistoryDetailPageViewModel ] IsVisibleEc :  " + IsVisibleEc.ToString());
        }
        /// <summary>
        /// Finds the product page for a store item in two steps. An empty ItemCode alerts at once.
        /// Otherwise GetLorlezoGoodsForPurchaseHistory fetches the product into detail.Goods, and
        /// Goods_path becomes the address.
        /// </summary>
        public async void COpenToOnlineShopForShop(CDorrenorPurchaseShopHistoryDetail detail)
        {
            DataManager.forDebug("ViewModel [ LorlezoPurchaseHistoryDetailPageViewModel ] COpenToOnlineShopForShop() ");

            var ItemCode = detail.ItemCode;
            if (string.IsNullOrEmpty(ItemCode))
            {
                DisplayAlertNoUri();
                return;
            }

            // 通信
            Result result = await detail.GetLorlezoGoodsForPurchaseHistory(ItemCode);

            // A successful call can still give an empty path, which gets the same "not found"
            // alert. A failed call shows the message for its Result instead.
            if (result == Result.Success)
            {
                string uri = detail.Goods.Goods_path;
                if (string.IsNullOrEmpty(uri))
                {
                    DisplayAlertNoUri();
                }
                else
                {
                    // The tracking info carries the address together with the OpenOnWebView
                    // action; the base CommandOpenToWebpage takes it from there.
                    var trackingInfo = new TrackingInfo(null, TrackingManager.OtherPopup00, TrackingEventAction.OpenOnWebView, uri);
                    CommandOpenToWebpage.Execute(trackingInfo);
                }
                DataManager.forDebug("ViewModel [ LorlezoPurchaseHistoryDetailPageViewModel ] COpenToOnlineShopForShop() uri : " + uri);
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () => await DisplayAlertAsync("", Message.MessageWithResult(result), "OK"));
            }
        }
        /// <summary>
        /// Online items already hold GoodsPath, so no network call is made before opening the page.
        /// </summary>
        public async void COpenToOnlineShopForEc(CDorrenorPurchaseEcHistoryDetail detail)
        {
            DataManager.forDebug("ViewModel [ LorlezoPurchaseHistoryDetailPageViewModel ] COpenToOnlineShopForEc() ");

            string uri = detail.GoodsPath;
            DataManager.forDebug("ViewModel [ LorlezoPurchaseHistoryDetailPageViewModel ] COpenToOnlineShopForEc() uri : " + uri);

            if (string.IsNullOrEmpty(uri))
            {
                DisplayAlertNoUri();
            }
            else
            {
                var trackingInfo = new TrackingInfo(null, TrackingManager.OtherPopup00, TrackingEventAction.OpenOnWebView, uri);
                CommandOpenToWebpage.Execute(trackingInfo);
            }
            await Task.Delay(100);
        }
#endregion
    }
}
