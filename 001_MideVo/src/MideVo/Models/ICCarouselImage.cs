/*
 * Describes one carousel image. The file name, link target and pixel size are plain data, while
 * the image source and view size are marked JsonIgnore.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using Xamarin.Forms;

namespace MideVo.Models
{

    // ---------------------------
    public interface ICCarouselImage : INotifyPropertyChanged
    {
        string ImageFilename { get; set; }  // 画像ファイル名
        string SiteUri { get; set; }  // 遷移画面URI
        int Width { get; set; }         // 画像1枚あたりの幅[px]
        int Height { get; set; }        // 画像1枚あたりの高さ[px]

        [JsonIgnoreAttribute]
        ImageSource ImageSource { get; set; }                 // 画像リソース
        /// <summary>
        /// ImageViewWidth and ImageViewHeight are get-only, so the implementation computes them;
        /// they are kept separate from the stored Width and Height.
        /// </summary>
        [JsonIgnoreAttribute]
        int ImageViewWidth { get; }  // カルーセル部で表示する1枚あたりの画像幅[px]
        [JsonIgnoreAttribute]
        int ImageViewHeight { get; }   // カルーセル部で表示する1枚あたりの画像高さ[px]
    }

}
