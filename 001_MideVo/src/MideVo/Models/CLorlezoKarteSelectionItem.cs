using Prism.Mvvm;
using Xamarin.Forms;

namespace MideVo.Models
{
    /// <summary>
    /// One size of the karte select page (an entry of a CLorlezoKarte size list). A CheckMark set
    /// to null shows the mark from IsSelected again.
    /// </summary>
    public class CLorlezoKarteSelectionItem : BindableBase, ICLorlezoKarteSelectionItem
    {
        private string _size = "";
        public string Size { get { return _size; } set { SetProperty(ref _size, value); } }
        private string _info0 = "";
        public string Info0 { get { return _info0; } set { SetProperty(ref _info0, value); } }
        private string _info1 = "";
        public string Info1 { get { return _info1; } set { SetProperty(ref _info1, value); } }
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                SetProperty(ref _isSelected, value);
                RaisePropertyChanged(nameof(CheckMark));
            }
        }
        private ImageSource _checkMark;
        public ImageSource CheckMark
        {
            get { return _checkMark ?? (IsSelected ? "checkmark1.png" : "checkmark0.png"); }
            set { SetProperty(ref _checkMark, value); }
        }

        public CLorlezoKarteSelectionItem()
        {
        }
    }
}
