/*
 * Models one home-screen row and does the work behind it. UpdateWithJson takes the image's file
 * name, link and pixel size, and UpdateImageAsync fetches the file and sets the row height. The
 * carousel properties keep a fixed strip of dot images in step with the current slide. Setting
 * CarouselImages or SlideShowIndex rebuilds DotIndicators and DotIndicatorWidths as new
 * collections, which replace the old ones rather than being edited, so a bound view gets one
 * change notice per list. The display-only properties are excluded from JSON.
 */
using MideVo.Utilities;
using FenmeTra;
using Newtonsoft.Json;
using Prism.Mvvm;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MideVo.Models
{
    /// <summary>
    /// One row of the home screen: an image, or (built by CServiceApp) the custom buttons row or the
    /// carousel row. The carousel row shows CarouselImages with one dot per image, up to 15.
    /// </summary>
    public class CHomeImage : BindableBase, ICHomeImage
    {
        /// <summary>
        /// The dot strip always has 15 entries, and images beyond the 15th get no dot.
        /// </summary>
        private const int MaxDotIndicators = 15;

        private string _imageFilename = "";
        public string ImageFilename { get { return _imageFilename; } set { SetProperty(ref _imageFilename, value); } }
        private string _siteUri = "";
        public string SiteUri { get { return _siteUri; } set { SetProperty(ref _siteUri, value); } }
        private int _width;
        public int Width { get { return _width; } set { SetProperty(ref _width, value); } }
        private int _height;
        public int Height { get { return _height; } set { SetProperty(ref _height, value); } }

        /// <summary>
        /// Shown until UpdateImageAsync sets the downloaded file.
        /// </summary>
        private ImageSource _imageSource = "NoImageEmpty.png";
        [JsonIgnore]
        public ImageSource ImageSource { get { return _imageSource; } set { SetProperty(ref _imageSource, value); } }
        private int _imageViewHeight;
        [JsonIgnore]
        public int ImageViewHeight { get { return _imageViewHeight; } set { SetProperty(ref _imageViewHeight, value); } }
        private bool _isCarouselImages;
        [JsonIgnore]
        public bool IsCarouselImages { get { return _isCarouselImages; } set { SetProperty(ref _isCarouselImages, value); } }
        /// <summary>
        /// Given to CarouselView.SlideShowDuration, which takes milliseconds.
        /// </summary>
        private int _slideShowDuration = 5000;
        [JsonIgnore]
        public int SlideShowDuration { get { return _slideShowDuration; } set { SetProperty(ref _slideShowDuration, value); } }
        private int _slideShowIndex;
        [JsonIgnore]
        public int SlideShowIndex
        {
            get { return _slideShowIndex; }
            set
            {
                // SetProperty sends no notice when the value is unchanged, but the dots are
                // rebuilt in every case.
                SetProperty(ref _slideShowIndex, value);
                UpdateDotIndicators();
            }
        }
        /// <summary>
        /// Setting the images rebuilds the dots.
        /// </summary>
        private ObservableCollection<CCarouselImage> _carouselImages = new ObservableCollection<CCarouselImage>();
        [JsonIgnore]
        public ObservableCollection<CCarouselImage> CarouselImages
        {
            get { return _carouselImages; }
            set
            {
                SetProperty(ref _carouselImages, value);
                UpdateDotIndicators();
            }
        }
        private ObservableCollection<ImageSource> _dotIndicators = new ObservableCollection<ImageSource>();
        [JsonIgnore]
        public ObservableCollection<ImageSource> DotIndicators { get { return _dotIndicators; } set { SetProperty(ref _dotIndicators, value); } }
        private ObservableCollection<int> _dotIndicatorWidths = new ObservableCollection<int>();
        [JsonIgnore]
        public ObservableCollection<int> DotIndicatorWidths { get { return _dotIndicatorWidths; } set { SetProperty(ref _dotIndicatorWidths, value); } }
        private bool _isCustomButtonsView;
        [JsonIgnore]
        public bool IsCustomButtonsView { get { return _isCustomButtonsView; } set { SetProperty(ref _isCustomButtonsView, value); } }

        public CHomeImage()
        {
        }

        public void UpdateWithJson(HomeImageJson json)
        {
            this.ImageFilename = json.ImageFilename;
            this.SiteUri = json.SiteUri;
            this.Width = json.Width;
            this.Height = json.Height;
        }

        /// <summary>
        /// Downloads the image once and sizes the row to the display width, keeping the aspect
        /// ratio.
        /// </summary>
        public async Task UpdateImageAsync(double displayWidth)
        {
            // The address is read from the application's resource dictionary, so
            // Application.Current and that resource must be set up before this runs.
            string baseAddress = (string)Application.Current.Resources["BaseAddressS3"];
            var image = new CfHttpClientForImageDownload(baseAddress, ImageFilename, "");
            // A local copy that already exists is reused with no network call.
            if (!image.DownloadFileExists())
            {
                await image.DownloadFileIfNeedAsync();
            }
            // A null FilePath falls back to the placeholder image.
            ImageSource = image.FilePath ?? "NoImageEmpty.png";
            if (Width > 0)
            {
                // A 1080×540 image on a 360-wide display gives 540 * 360 / 1080 = 180. The product
                // is computed in double and the cast truncates it; a Width of 0 or less leaves
                // ImageViewHeight unchanged.
                ImageViewHeight = (int)(Height * displayWidth / Width);
            }
        }

        // カルーセルの画像を外す
        public void ClearCarouselImages()
        {
            // Writes the field without a change notice; the rebuild started by the setter below
            // reads this 0, and later images start from the first dot.
            _slideShowIndex = 0;
            CarouselImages = new ObservableCollection<CCarouselImage>();
        }

        // ドットインジケーター:表示中の画像のドットを強調、画像のない分は幅0
        private void UpdateDotIndicators()
        {
            var dots = new ObservableCollection<ImageSource>();
            var widths = new ObservableCollection<int>();
            for (int i = 0; i < MaxDotIndicators; i++)
            {
                // With 3 images and SlideShowIndex 1, dots 0 to 2 are IDot0, IDot1 and IDot0 with
                // width 10, and dots 3 to 14 have an empty source and width 0.
                bool hasImage = i < CarouselImages.Count;
                dots.Add(hasImage ? (i == SlideShowIndex ? "IDot1.png" : "IDot0.png") : "");
                widths.Add(hasImage ? 10 : 0);
            }
            // New collections replace the old ones, so a view bound to DotIndicators must follow
            // the property, not the old collection instance.
            DotIndicators = dots;
            DotIndicatorWidths = widths;
        }
    }
}
