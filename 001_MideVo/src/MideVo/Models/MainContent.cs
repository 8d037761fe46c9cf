/*
 * Holds one visibility flag and notifies bound views through Prism when it changes.
 */
using Prism.Mvvm;

namespace MideVo.Models
{
    public class MainContent : BindableBase
    {
        public bool _isVisible;
        public bool IsVisible
        {
            get { return _isVisible; }
            // SetProperty raises PropertyChanged only when the new value differs.
            set { SetProperty(ref _isVisible, value); }
        }
    }
}
