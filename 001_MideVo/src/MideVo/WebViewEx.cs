/*
 * WebView subclass adding settable back and forward flags for other code.
 */
using Xamarin.Forms;

namespace MideVo
{
    public class WebViewEx : WebView
    {
        public bool CCanGoBack { get; set; }
        public bool CCanGoForward { get; set; }
    }

}
