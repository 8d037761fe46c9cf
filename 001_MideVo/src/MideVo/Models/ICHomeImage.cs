/*
 * Describes the home-screen image area. File name, link target and size are plain data, while all
 * carousel state is marked JsonIgnore and set at run time. When IsCarouselImages is true,
 * CarouselImages, the slide index and duration, and the dot icons and widths drive a slideshow.
 */
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Xamarin.Forms;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICHomeImage : INotifyPropertyChanged
    {
        string ImageFilename { get; set; }  // 画像ファイル名
        string SiteUri { get; set; }        // 画像タップ時の遷移画面

        int Width { get; set; }         // 画像幅[px]
        int Height { get; set; }        // 画像高さ[px]

        [JsonIgnore]
        ImageSource ImageSource { get; set; }        // 画像リソース
        [JsonIgnore]
        int ImageViewHeight { get; set; }   // 画像(またはカルーセル)表示部の高さ[px]
        [JsonIgnore]
        bool IsCarouselImages { get; set; }         // true:2枚以上でカルーセル表示
        /// <summary>
        /// Given in seconds, so a value of 3 shows each image for three seconds.
        /// </summary>
        [JsonIgnore]
        int SlideShowDuration { get; set; }         // カルーセル:画像表示間隔[s]
        /// <summary>
        /// CarouselImages, DotIndicators and DotIndicatorWidths are separate collections. Nothing
        /// here ties their lengths together, so code that fills them must keep them aligned with
        /// SlideShowIndex.
        /// </summary>
        [JsonIgnore]
        int SlideShowIndex { get; set; }            // カルーセル:画像表示位置index
        [JsonIgnore]
        ObservableCollection<CCarouselImage> CarouselImages { get; set; }         // カルーセル:個別画像情報
        [JsonIgnore]
        ObservableCollection<ImageSource> DotIndicators { get; set; }         // カルーセル:ドットインジケーターのアイコン
        [JsonIgnore]
        ObservableCollection<int> DotIndicatorWidths { get; set; }         // カルーセル:ドットインジケーター(アイコン)の表示幅リスト
        [JsonIgnore]
        bool IsCustomButtonsView { get; set; }  // カスタムボタンエリア表示有無
    }

}
