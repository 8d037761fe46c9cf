/*
 * Wraps the list of card transaction histories in a change-notifying object.
 */
using FenmeTra;
using System.Collections.Generic;
using System.ComponentModel;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICHistoriesList : INotifyPropertyChanged
    {
        List<CHistories> Items { get; set; }        // カード取引履歴一覧
    }

}
