/*
 * Holds a customer's fitting record: measurements and chosen sizes as strings, a memo and an
 * update time. It also has a display date and three get-only size tables, all marked JsonIgnore.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel;
using Xamarin.Forms;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICLorlezoKarte : INotifyPropertyChanged
    {
        /// <summary>
        /// Nullable, so a record with no saved time can carry null.
        /// </summary>
        DateTime? UpdateAt { get; set; } // ベストサイズ取得記録
        string Top { get; set; } // トップ（バスト）
        string Under { get; set; } // アンダー
        string Waist { get; set; } // ウエスト
        string Hip { get; set; } // ヒップ
        string SizeA { get; set; } // ブラサイズ
        string SizeB { get; set; } // ショーツサイズ
        string SizeC { get; set; } // かるサポ用ブラサイズ
        string SizeD { get; set; } // ガードル用ブラサイズ
        string Memo { get; set; } // 備考

        [JsonIgnore]
        string UpdateAtOnView { get; set; }                      // カルテ登録日(View表示用)
        /// <summary>
        /// Each size table is a list of string arrays, one array per row. The tables are get-only,
        /// so callers can read them but cannot replace them.
        /// </summary>
        [JsonIgnore]
        List<string[]> SizeListBra { get; }                      // ブラジャーのサイズ一覧
        [JsonIgnore]
        List<string[]> SizeListPanties { get; }                  // ショーツサイズ一覧
        [JsonIgnore]
        List<string[]> SizeListGirdle { get; }                  // ガードルのサイズ一覧
    }
}
