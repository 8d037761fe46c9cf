/*
 * Loads the online-store purchase history page by page from a web API and keeps the orders in one
 * bindable list without duplicates. GetPurchaseEcHistoryAsync first decides whether to call at
 * all: a next-page call stops once NextPage is 0, and a full reload is skipped if the last one was
 * recent. A full reload requests page 0 and empties ECSalesList first, while a next-page call
 * requests NextPage and appends to the list. UpdateWithJson stores the paging values from the
 * response and converts each order row, and AddECSalesListIfNotDuplicate drops any order id
 * already held.
 */
namespace MideVo.Models
{
    using MideVo.Utilities;
    using FenmeTra;
    using Prism.Mvvm;
    using System;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    /// <summary>
    /// ECの購入履歴 モデルオブジェクト (CDorrenorPurchaseShopHistory のネット通販版)
    /// </summary>
    public class CDorrenorPurchaseEcHistory : BindableBase, ICDorrenorPurchaseEcHistory
    {
        public CDorrenorPurchaseEcHistory()
        {
        }

        /// <summary>
        /// Returns the API's error result on failure and Success otherwise; a skipped call also
        /// returns Success, so a caller cannot tell it apart from a real fetch.
        /// </summary>
        public async Task<Result> GetPurchaseEcHistoryAsync(bool isGetNextPage)
        {
            // NextPage 0 means the server reported no further page.
            if (isGetNextPage && this.NextPage == 0)
            {
                return Result.Success;
            }

            // A full reload within 30 units of CalcTimerCount after the last one keeps the list.
            if (!isGetNextPage && this.LastApiConnentionTime != null)
            {
                if (CfTimer.CalcTimerCount(DateTime.Now, (DateTime)this.LastApiConnentionTime) < 30)
                {
                    return Result.Success;
                }
            }

            CfHttpClientDorrenorPurchaseHistoryEC history = new CfHttpClientDorrenorPurchaseHistoryEC();
            // 1ページ50件、全件再読込は0ページから
            history.Parameter.ListPerPage = 50;
            history.Parameter.Page = 0;
            if (isGetNextPage)
            {
                // A next-page call with NextPage 3 asks for page 3 with 50 rows; a full reload
                // asks for page 0.
                history.Parameter.Page = this.NextPage;
            }

            object response = await history.Get();
            // The error check compares the runtime type name, and any other response is taken as
            // the history response by the cast below.
            if (response.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)response).result;
            }

            CDorrenorPurchaseHistoryECRes res = (CDorrenorPurchaseHistoryECRes)response;
            if (!isGetNextPage)
            {
                // The getter recreates an empty list, so a reload does not merge with the old rows.
                this.ECSalesList = null;
            }
            this.UpdateWithJson(res);
            // Only a full reload stamps the time, so paging never extends the 30-unit reuse
            // window.
            if (!isGetNextPage) this.LastApiConnentionTime = DateTime.Now;
            return Result.Success;
        }

        public void UpdateWithJson(CDorrenorPurchaseHistoryECRes r)
        {
            this.ListPerPage = r.ListPerPage;
            // Every response overwrites NextPage, and this is how paging ends: once the server
            // sends 0, the guard at the top of GetPurchaseEcHistoryAsync returns early.
            this.NextPage = r.NextPage;

            if (r.ECSalesList != null)
            {
                foreach (DorrenorECSalesList s in r.ECSalesList)
                {
                    CDorrenorPurchaseEcHistoryInfos infos = new CDorrenorPurchaseEcHistoryInfos();
                    infos.UpdateWithJson(s);
                    this.AddECSalesListIfNotDuplicate(infos);
                }
            }
        }

        /// <summary>
        /// The order id is the key: a page that repeats an order adds it once.
        /// </summary>
        private void AddECSalesListIfNotDuplicate(CDorrenorPurchaseEcHistoryInfos infos)
        {
            // A linear scan over all held orders, so each added row costs one pass over the list.
            foreach (CDorrenorPurchaseEcHistoryInfos s in this.ECSalesList)
            {
                if (s.OrderId == infos.OrderId)
                {
                    return;
                }
            }
            this.ECSalesList.Add(infos);
        }

        #region "ECの購入履歴APIレスポンスで取得したプロパティ"
        private int _listPerPage = 0;
        public int ListPerPage { get { return this._listPerPage; } set { this.SetProperty(ref this._listPerPage, value); } }

        private int _nextPage = 0;
        public int NextPage { get { return this._nextPage; } set { this.SetProperty(ref this._nextPage, value); } }

        private ObservableCollection<CDorrenorPurchaseEcHistoryInfos> _eCSalesList;
        public ObservableCollection<CDorrenorPurchaseEcHistoryInfos> ECSalesList
        {
            get
            {
                // Lazy creation also covers the first read, so UpdateWithJson and
                // AddECSalesListIfNotDuplicate can add rows without a null check.
                if (this._eCSalesList == null)
                {
                    this._eCSalesList = new ObservableCollection<CDorrenorPurchaseEcHistoryInfos>();
                }
                return this._eCSalesList;
            }
            set { this.SetProperty(ref this._eCSalesList, value); }
        }
        #endregion

        #region "その他プロパティ"
        /// <summary>
        /// Null until the first successful full reload, so that first reload always calls the API.
        /// </summary>
        public DateTime? LastApiConnentionTime { get; set; }
        #endregion
    }
}
