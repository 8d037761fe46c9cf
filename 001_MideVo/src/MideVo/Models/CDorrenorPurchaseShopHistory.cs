/*
 * Loads the store-purchase history from the API page by page and keeps it as a deduplicated
 * observable list. GetPurchaseShopHistoryAsync first decides whether to call at all. It then
 * requests 50 items, either at page 0 or at the stored NextPage, and passes a successful response
 * to UpdateWithJson. UpdateWithJson stores the paging data and appends only purchases whose
 * SrcKeys are not already present. A full reload empties Purchases first and records
 * LastApiConnentionTime, which throttles the next full reload.
 */
namespace MideVo.Models
{
    using MideVo.Utilities;
    using FenmeTra;
    using Prism;
    using Prism.Events;
    using Prism.Mvvm;
    using System;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using Xamarin.Essentials;

    /// <summary>
    /// ECの連携履歴 モデルオブジェクト
    /// </summary>
    public class CDorrenorPurchaseShopHistory : BindableBase, ICDorrenorPurchaseShopHistory
    {
        public CDorrenorPurchaseShopHistory()
        {
        }

        public async Task<Result> GetPurchaseShopHistoryAsync(bool isGetNextPage)
        {
            // NextPage is 0 when the last response reported no further page, so a load-more
            // request returns success without calling the API.
            if (isGetNextPage && this.NextPage == 0)
            {
                return FenmeTra.Result.Success;
            }

            // A full reload is skipped, reporting success with the current list, while
            // CfTimer.CalcTimerCount between now and the last successful reload is under 30.
            if (!isGetNextPage && this.LastApiConnentionTime != null)
            {
                if (MideVo.Utilities.CfTimer.CalcTimerCount(DateTime.Now, (DateTime)this.LastApiConnentionTime) < 30)
                {
                    return FenmeTra.Result.Success;
                }
            }

            MideVo.Utilities.CfHttpClientDorrenorPurchaseHistoryShop goods = new MideVo.Utilities.CfHttpClientDorrenorPurchaseHistoryShop();
            goods.Parameter.ListPerPage = 50;
            goods.Parameter.Page = 0;
            if (isGetNextPage)
            {
                goods.Parameter.Page = this.NextPage;
            }

            // Error responses are recognized by runtime type name; any other object is cast to the
            // history response type.
            object response = await goods.Get();

            if (response.GetType().Name == "ErrResponce")
            {
                return ((FenmeTra.ErrResponce)response).result;
            }
            else
            {
                FenmeTra.CDorrenorPurchaseHistoryShopRes responseGetDorrenorPurchaseShopHistory = (FenmeTra.CDorrenorPurchaseHistoryShopRes)response;
                if (!isGetNextPage)
                {
                    // Cleared only after a successful response, so a failed reload keeps the old
                    // list; the getter creates an empty collection on the next access.
                    this.Purchases = null;
                }

                this.UpdateWithJson(responseGetDorrenorPurchaseShopHistory);
                // Only full reloads restart the throttle; appending later pages does not.
                if (!isGetNextPage) this.LastApiConnentionTime = DateTime.Now;
                return FenmeTra.Result.Success;
            }
        }

        public void UpdateWithJson(FenmeTra.CDorrenorPurchaseHistoryShopRes r)
        {
            this.ListPerPage = r.ListPerPage;
            this.NextPage = r.NextPage;

            if (r.Purchases != null)
            {
                this.Log(r.Purchases.Count);
                foreach (FenmeTra.CDorrenorPurchase p in r.Purchases)
                {
                    CDorrenorPurchaseShopHistoryInfos purchase = new CDorrenorPurchaseShopHistoryInfos();
                    purchase.UpdateWithJson(p);
                    this.AddPurchasesIfNotDuplicate(purchase);
                }
            }
        }

        /// <summary>
        /// Linear scan by SrcKeys string equality, so a purchase that appears on two pages is added
        /// once and the first copy is kept.
        /// </summary>
        private void AddPurchasesIfNotDuplicate(CDorrenorPurchaseShopHistoryInfos purchase)
        {
            bool isDuplication = false;
            foreach (CDorrenorPurchaseShopHistoryInfos p in this.Purchases)
            {
                if (p.SrcKeys == purchase.SrcKeys)
                {
                    isDuplication = true;
                    break;
                }
            }


            if (!isDuplication)
            {
                this.Purchases.Add(purchase);
            }
        }



        #region "ECの連携履歴 出荷情報APIレスポンスで取得したプロパティ"
        public int _listPerPage = 0;

        public int ListPerPage
        {
            get { return this._listPerPage; }
            set { this.SetProperty(ref this._listPerPage, value); }
        }

        private int _nextPage = 0;

        public int NextPage
        {
            get { return this._nextPage; }
            set { this.SetProperty(ref this._nextPage, value); }
        }

        private ObservableCollection<CDorrenorPurchaseShopHistoryInfos> _purchases;

        public ObservableCollection<CDorrenorPurchaseShopHistoryInfos> Purchases
        {
            get
            {
                // Creating the collection lazily makes setting Purchases to null act as a reset.
                if (this._purchases == null)
                {
                    this._purchases = new ObservableCollection<CDorrenorPurchaseShopHistoryInfos>();
                }

                return this._purchases;
            }

            set
            {
                this.SetProperty(ref this._purchases, value);
            }
        }
        #endregion


        #region "その他プロパティ"
        /// <summary>
        /// Null until the first successful full reload, so the first reload is never throttled.
        /// </summary>
        public DateTime? LastApiConnentionTime { get; set; }
        #endregion

        /// <summary>
        /// ログ出力用
        /// </summary>
        /// <param name="count">検索ヒット件数</param>
        public void Log(int count)
        {
        }
    }
}
