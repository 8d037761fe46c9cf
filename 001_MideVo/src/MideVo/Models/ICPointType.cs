using FenmeTra;
using System.Collections.Generic;
using System.ComponentModel;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICPointType : INotifyPropertyChanged
    {
        int PointTypeId { get; set; }  // ポイント種別ID
        string PointName { get; set; }  // ポイント種別名
        ExpireType ExpireType { get; set; }  // 有効期限種別 ( 1:利用時移行 2:10年間の固定日 3:常時固定 4:常時有効 5:期限発行時更新 6:期限発行時固定 7:期限発行時配布時更新 8:期限発行時配布時固定 9:付与時点年間固定日 10:付与時点月間固定日 11:付与時点週間固定日 12:付与時点固定)
        /// <summary>
        /// Marks the main point type among a member's balances.
        /// </summary>
        IsMainPoint IsMainPoint { get; set; }  // メインポイントフラグ
        /// <summary>
        /// Total points; Balances splits this total by lot.
        /// </summary>
        int Balance { get; set; }  // ポイント数
        List<CBalance> Balances { get; set; }  // ロット別ポイント一覧

    }

}
