/*
 * Bindable model of one playlist video. UpdateWithJson copies the title, the video id, and the
 * medium thumbnail's URL and size from a playlist item record. UpdateImageAsync then brings that
 * thumbnail into a local file and points VideoImageSource at it, replacing the placeholder image.
 */
using MideVo.Utilities;
using FenmeTra;
using Newtonsoft.Json;
using Prism.Mvvm;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MideVo.Models
{
    /// <summary>
    /// One video of a playlist with its medium thumbnail.
    /// </summary>
    public class CYouTubeVideo : BindableBase, ICYouTubeVideo
    {
        private string _title = "";
        public string Title { get { return _title; } set { SetProperty(ref _title, value); } }
        private string _videoId = "";
        public string VideoId { get { return _videoId; } set { SetProperty(ref _videoId, value); } }
        private string _thumbnailUrl = "";
        public string ThumbnailUrl { get { return _thumbnailUrl; } set { SetProperty(ref _thumbnailUrl, value); } }
        private int _width;
        public int Width { get { return _width; } set { SetProperty(ref _width, value); } }
        private int _height;
        public int Height { get { return _height; } set { SetProperty(ref _height, value); } }
        /// <summary>
        /// Placeholder shown until UpdateImageAsync sets the local file; left out of JSON.
        /// </summary>
        private ImageSource _videoImageSource = "NoImageEmpty.png";
        [JsonIgnore]
        public ImageSource VideoImageSource { get { return _videoImageSource; } set { SetProperty(ref _videoImageSource, value); } }

        public CYouTubeVideo()
        {
        }

        // 再生リストの動画レコードで更新
        public void UpdateWithJson(CYouTubePlaylistItem json)
        {
            this.Title = json.snippet.title;
            this.VideoId = json.snippet.resourceId.videoId;
            // A record with no thumbnails, or with no medium size, leaves ThumbnailUrl empty.
            // UpdateImageAsync then returns at once and the placeholder stays.
            CPlaylistItemThumbnailInfo medium = json.snippet.thumbnails?.medium;
            if (medium != null)
            {
                this.ThumbnailUrl = medium.url;
                this.Width = medium.width;
                this.Height = medium.height;
            }
        }

        /// <summary>
        /// ThumbnailUrl is a full URL whose file name is the same for every video, so the file is
        /// kept as "{VideoId}-name".
        /// </summary>
        public async Task UpdateImageAsync()
        {
            if (string.IsNullOrEmpty(ThumbnailUrl))
            {
                return;
            }
            var image = new CfHttpClientForImageDownload("", ThumbnailUrl, VideoId);
            // A file already on disk for this video is reused without a download. In both cases
            // the image source becomes the local file path.
            if (!image.DownloadFileExists())
            {
                await image.DownloadFileIfNeedAsync();
            }
            VideoImageSource = image.FilePath;
        }
    }
}
