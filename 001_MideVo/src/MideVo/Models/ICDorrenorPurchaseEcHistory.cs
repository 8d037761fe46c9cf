/*
 * Holds a paged list of online-store purchase history. ListPerPage and NextPage track paging, and
 * GetPurchaseEcHistoryAsync fetches a page; isGetNextPage tells it whether the next page is
 * wanted.
 */
using FenmeTra;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICDorrenorPurchaseEcHistory : INotifyPropertyChanged
    {
        int ListPerPage { get; set; } // 表示するリストの件数
        int NextPage { get; set; } // 次に表示すべきページ
        ObservableCollection<CDorrenorPurchaseEcHistoryInfos> ECSalesList { get; set; } // ECの購入履歴リスト

        /// <summary>
        /// Marked JsonIgnore, so this time is meant to stay out of serialized data.
        /// </summary>
        [JsonIgnore]
        System.DateTime? LastApiConnentionTime { get; set; }     // 最終API通信日時

        Task<Result> GetPurchaseEcHistoryAsync(bool isGetNextPage);
    }

}
