/*
 * Wraps the popup list in a change-notifying object.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICPopups: INotifyPropertyChanged
    {
        ObservableCollection<CPopup> Data { get; set; }

    }

}
