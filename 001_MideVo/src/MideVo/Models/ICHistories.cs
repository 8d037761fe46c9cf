using FenmeTra;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICHistories : INotifyPropertyChanged
    {
        /// <summary>
        /// Stored in UTC, as the Z suffix shows; ExecutionAtJpn is the value used for display.
        /// </summary>
        DateTime ExecutionAt { get; set; }  // 実施日時(ISO8601(Zタイム))
        /// <summary>
        /// Uses 0 for other operations; HistoryTypeImageSource picks its icon from this value.
        /// </summary>
        OperationType OperationType { get; set; }  // オペレーション種別( 0:その他 1:入会 2:ポイント進呈 3:ポイント消費 4:ポイント取消)
        string ReasonName { get; set; }  // 履歴理由名称（1:入会 2:新規ポイント進呈 3:ポイント消費 4:消費ポイント取消 5:売上確定ポイント進呈 6:売上確定（返品前）取消 7:売上確定（返品後）消費取消 8:売上確定（返品後）ポイント取消 0:その他）
        string ShortShopName { get; set; }  // 店舗略称
        /// <summary>
        /// The four amounts are split by taxed or untaxed and by whether they count toward points,
        /// so the totals are their sums.
        /// </summary>
        int AmountIntaxForp { get; set; }  // （ポイント対象の）税込金額
        int AmountWotaxForp { get; set; }  // （ポイント対象の）税抜金額
        int AmountIntaxNotp { get; set; }  // （ポイント対象外の）税込金額
        int AmountWotaxNotp { get; set; }  // （ポイント対象外の）税抜金額
        string PointName { get; set; }  // ポイント種別名
        ExpireType ExpireType { get; set; }  // 有効期限種別 ( 1:利用時移行 2:10年間の固定日 3:常時固定 4:常時有効 5:期限発行時更新 6:期限発行時固定 7:期限発行時配布時更新 8:期限発行時配布時固定 9:付与時点年間固定日 10:付与時点月間固定日 11:付与時点週間固定日 12:付与時点固定)
        /// <summary>
        /// Null is a valid value: for points recorded by a non-member, the expiry is only known
        /// when first issued.
        /// </summary>
        DateTime? Expire { get; set; }  // 有効期限日時(ISO8601(+9時間))(非会員が記録したポイントの場合、有効期限が発行する時期まで不明のため初回発行時のみ返却しています)
        int AddPoint { get; set; }  // ポイント数

        List<CUsePointTypeRes> UsePointTypes { get; set; }  // 消費ポイント履歴
        List<CExpirePointTypeRes> ExpirePointTypes { get; set; }  // 失効ポイント履歴

        /// <summary>
        /// These display values are JsonIgnore and read-only, so they are derived from the stored
        /// fields and never saved.
        /// </summary>
        [JsonIgnore]
        ImageSource HistoryTypeImageSource { get; }     // オペレーション種別に応じた表示用アイコン
        [JsonIgnore]
        DateTime ExecutionAtJpn { get; }                // オペレーション日時(日本時間)
        [JsonIgnore]
        string ExecutionAtAndShopName { get; }          // オペレーション日時(日本時間)と店舗名の連結文字列
        [JsonIgnore]
        string DetailText { get; }                      // オペレーション内訳の表示文字列
    }

}
