using MideVo.Utilities;
using FenmeTra;
using Newtonsoft.Json;
using Prism.Mvvm;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MideVo.Models
{
    /// <summary>
    /// One image of the home carousel. It is shown at the display width, in the carousel row whose
    /// height CServiceApp sets (470/760 of the width).
    /// </summary>
    public class CCarouselImage : BindableBase, ICCarouselImage
    {
        private string _imageFilename = "";
        public string ImageFilename { get { return _imageFilename; } set { SetProperty(ref _imageFilename, value); } }
        private string _siteUri = "";
        public string SiteUri { get { return _siteUri; } set { SetProperty(ref _siteUri, value); } }
        private int _width;
        public int Width { get { return _width; } set { SetProperty(ref _width, value); } }
        private int _height;
        public int Height { get { return _height; } set { SetProperty(ref _height, value); } }
        /// <summary>
        /// Placeholder shown until UpdateImageAsync has run.
        /// </summary>
        private ImageSource _imageSource = "NoImageEmpty.png";
        [JsonIgnore]
        public ImageSource ImageSource { get { return _imageSource; } set { SetProperty(ref _imageSource, value); } }
        [JsonIgnore]
        public int ImageViewWidth { get { return (int)DependencyService.Get<IPlatformService>().DisplayWidth; } }
        [JsonIgnore]
        public int ImageViewHeight { get { return (int)(DependencyService.Get<IPlatformService>().DisplayWidth * 470 / 760); } }

        public CCarouselImage()
        {
        }

        public void UpdateWithJson(CarouselImageJson json)
        {
            this.ImageFilename = json.ImageFilename;
            this.SiteUri = json.SiteUri;
            this.Width = json.Width;
            this.Height = json.Height;
        }

        // 画像の更新
        public async Task UpdateImageAsync()
        {
            string baseAddress = (string)Application.Current.Resources["BaseAddressS3"];
            var image = new CfHttpClientForImageDownload(baseAddress, ImageFilename, "");
            // A file already on disk is reused as it is, with no new download.
            if (!image.DownloadFileExists())
            {
                await image.DownloadFileIfNeedAsync();
            }
            // Falls back to the placeholder when there is no file path.
            ImageSource = image.FilePath ?? "NoImageEmpty.png";
        }
    }
}
