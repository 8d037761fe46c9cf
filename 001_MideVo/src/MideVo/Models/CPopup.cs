/*
 * Represents one popup article for a service: the display data sent by the server plus the local
 * read state. UpdateImageAsync fetches the image file on first use and points PopupImageSource at
 * the local copy. CountupReadCount records one more display and stamps the read time in Japan
 * time, the value later compared by date to tell whether a popup was already read today.
 */
using System;
using System.Threading.Tasks;
using Prism;
using Prism.Mvvm;
using Xamarin.Forms;
using MideVo.Utilities;

// ポップアップ用記事のデータクラス

namespace MideVo.Models
{
    public class CPopup : BindableBase, ICPopup
    {
        /// <summary>
        /// A freshly built CPopup carries -1 here, including the one GetOpenPopup returns when no
        /// popup qualifies.
        /// </summary>
        private int _articleId = -1;    // 記事ID
        public int ArticleId
        {
            get { return _articleId; }
            set { SetProperty(ref _articleId, value); }
        }
        private DateTime _expire;   // 表示終了日時
        public DateTime Expire
        {
            get { return _expire; }
            set { SetProperty(ref _expire, value); }
        }
        private string _popupTapUri;    // ポップアップ画像tap時のURI
        public string PopupTapUri
        {
            get { return _popupTapUri; }
            set { SetProperty(ref _popupTapUri, value); }
        }
        private int _popupCount;    // ポップアップ画像表示回数
        public int PopupCount
        {
            get { return _popupCount; }
            set { SetProperty(ref _popupCount, value); }
        }
        private string _popupImage; // ポップアップ画像ファイル名
        public string PopupImage
        {
            get { return _popupImage; }
            set { SetProperty(ref _popupImage, value); }
        }
        private int _serviceId = -1;    // サービスID
        public int ServiceId
        {
            get { return _serviceId; }
            set { SetProperty(ref _serviceId, value); }
        }
        /// <summary>
        /// Xamarin's implicit string conversion turns this file name into an image source, so the
        /// placeholder shows until UpdateImageAsync assigns the downloaded file.
        /// </summary>
        private ImageSource _popupImageSource = (ImageSource)"NoImageEmpty.png";    // ポップアップ画像のImageSource
        public ImageSource PopupImageSource
        {
            get { return _popupImageSource; }
            set { SetProperty(ref _popupImageSource, value); }
        }

        private int _readCount;     // 読み込み回数
        public int ReadCount
        {
            get { return _readCount; }
            set { SetProperty(ref _readCount, value); }
        }
        private DateTime _lastReadDate; // 最終読み込み日時
        public DateTime LastReadDate
        {
            get { return _lastReadDate; }
            set { SetProperty(ref _lastReadDate, value); }
        }
        // ファイルサーバのベースURL
        private string BaseAddress { get; } = (string)PrismApplicationBase.Current.Resources["BaseAddressS3"];
        // コンストラクタ
        public CPopup()
        {
        }
        
        // 画像の更新
         public async Task UpdateImageAsync()
        {
            var http = new CfHttpClientForImageDownload(BaseAddress, PopupImage, "");
            // The download is skipped when the client reports the file as present, so repeated
            // calls for the same PopupImage reuse the local file.
            if(http.DownloadFileExists() == false)
            {
                // まだダウンロードされていない
                await http.DownloadFileIfNeedAsync();
            }
            PopupImageSource = http.FilePath;
        }
        // 読み込み回数を増やす
        public void CountupReadCount()
        {
            ReadCount = ReadCount + 1;
            TimeSpan timeSpan = new TimeSpan(9, 0, 0);  // 日本時間へのオフセット
            // Stored as the UTC clock shifted by nine hours. For example, a read at 15:30 UTC is
            // stamped 00:30 on the next calendar day, matching how IsReadPopupToday builds today's
            // date.
            DateTime dt = DateTime.UtcNow + timeSpan;   // 日本時間に変換
            LastReadDate = dt;  // この日読み込み済み
        }
    }
}
