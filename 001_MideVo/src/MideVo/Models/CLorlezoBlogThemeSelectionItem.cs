using Prism.Mvvm;
using Xamarin.Forms;

namespace MideVo.Models
{
    /// <summary>
    /// One theme of the blog theme select page. A CheckMark set to null shows the mark from
    /// IsSelected again.
    /// </summary>
    public class CLorlezoBlogThemeSelectionItem : BindableBase, ICLorlezoBlogThemeSelectionItem
    {
        private string _themeTitle = "";
        public string ThemeTitle { get { return _themeTitle; } set { SetProperty(ref _themeTitle, value); } }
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

        public CLorlezoBlogThemeSelectionItem()
        {
        }
    }
}
