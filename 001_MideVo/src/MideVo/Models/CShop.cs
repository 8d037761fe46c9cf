/*
 * Holds one shop as a bindable model whose setters go through SetProperty, so views bound to it
 * refresh on each change. UpdateWithJson copies the server's shop fields, then awaits
 * UpdateImageAsync, which needs ShopImageFilename and ShopId already set to fetch the main image
 * and point ShopImageSource at its local file. For the detail view, UpdateImageSource scales the
 * main image to the screen width, fetches every entry of ShopImages, and packs them two per row
 * into PairPhoto items. It reads ShopImages as UpdateWithJson filled them, so an empty list yields
 * no rows. IsFollow keeps CheckMarkImageSource in step with the follow state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MideVo;
using MideVo.Utilities;
using FenmeTra;
using Prism;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MideVo.Models
{
    public class CShop : Prism.Mvvm.BindableBase, ICShop
    {
        private int _shopId;
        public int ShopId
        {
            get { return _shopId; }
            set { SetProperty(ref _shopId, value); }
        }

        private string _shopName;
        public string ShopName
        {
            get { return _shopName; }
            set { SetProperty(ref _shopName, value); }
        }

        private string _shortShopName;
        public string ShortShopName
        {
            get { return _shortShopName; }
            set { SetProperty(ref _shortShopName, value); }
        }

        private string _shopInfo1;
        public string ShopInfo1
        {
            get { return _shopInfo1; }
            set { SetProperty(ref _shopInfo1, value); }
        }

        private string _shopInfo2;
        public string ShopInfo2
        {
            get { return _shopInfo2; }
            set { SetProperty(ref _shopInfo2, value); }
        }

        private string _shopInfo3;
        public string ShopInfo3
        {
            get { return _shopInfo3; }
            set { SetProperty(ref _shopInfo3, value); }
        }

        private string _shopImageFilename;
        public string ShopImageFilename
        {
            get { return _shopImageFilename; }
            set { SetProperty(ref _shopImageFilename, value); }
        }

        private int _shopImageWidth;
        public int ShopImageWidth
        {
            get { return _shopImageWidth; }
            set { SetProperty(ref _shopImageWidth, value);}
        }

        private int _shopImageHeight;
        public int ShopImageHeight
        {
            get { return _shopImageHeight; }
            set { SetProperty(ref _shopImageHeight, value); }
        }

        private string _address;
        public string Address
        {
            get { return _address; }
            set { SetProperty(ref _address, value); }
        }

        private string _access;
        public string Access
        {
            get { return _access; }
            set { SetProperty(ref _access, value); }
        }

        private double _latitude;
        public double Latitude
        {
            get { return _latitude; }
            set { SetProperty(ref _latitude, value); }
        }

        private double _longitude;
        public double Longitude
        {
            get { return _longitude; }
            set { SetProperty(ref _longitude, value); }
        }

        private int _zoomLevel;
        public int ZoomLevel
        {
            get { return _zoomLevel; }
            set { SetProperty(ref _zoomLevel, value); }
        }

        private double _centerLatitude;
        public double CenterLatitude
        {
            get { return _centerLatitude; }
            set { SetProperty(ref _centerLatitude, value); }
        }

        private double _centerLongitude;
        public double CenterLongitude
        {
            get { return _centerLongitude; }
            set { SetProperty(ref _centerLongitude, value); }
        }

        private string _innerMapFilename;
        public string InnerMapFilename
        {
            get { return _innerMapFilename; }
            set { SetProperty(ref _innerMapFilename, value); }
        }

        private string _tel;
        public string Tel
        {
            get { return _tel; }
            set { SetProperty(ref _tel, value); }
        }

        private string _businessHours;
        public string BusinessHours
        {
            get { return _businessHours; }
            set { SetProperty(ref _businessHours, value); }
        }

        private string _holiday;
        public string Holiday
        {
            get { return _holiday; }
            set { SetProperty(ref _holiday, value); }
        }

        private string _shopMessage;
        public string ShopMessage
        {
            get { return _shopMessage; }
            set { SetProperty(ref _shopMessage, value); }
        }

        private string _hpUri;
        public string HpUri
        {
            get { return _hpUri; }
            set { SetProperty(ref _hpUri, value); }
        }

        /// <summary>
        /// Starts as an empty list, so UpdateImageSource finds a count of zero rather than null
        /// before any JSON arrives.
        /// </summary>
        private List<CShopImage> _shopImages = new List<CShopImage>();
        public List<CShopImage> ShopImages
        {
            get { return _shopImages; }
            set { SetProperty(ref _shopImages, value); }
        }

        /// <summary>
        /// Placeholder until UpdateImageAsync swaps in the local file path; the string becomes an
        /// ImageSource through the Xamarin.Forms string conversion.
        /// </summary>
        private ImageSource _shopImageSource = (ImageSource)"NoImageEmpty.png";
        public ImageSource ShopImageSource
        {
            get { return _shopImageSource; }
            set { SetProperty(ref _shopImageSource, value); }
        }

        /// <summary>
        /// Fallback height until UpdateImageSource derives it from the display width and the
        /// image's stored size.
        /// </summary>
        private int _imageHeightOnView = 100;
        public int ImageHeightOnView
        {
            get { return _imageHeightOnView; }
            set { SetProperty(ref _imageHeightOnView, value); }
        }

        /// <summary>
        /// Each entry is one row of two thumbnails, built by UpdateImageSource.
        /// </summary>
        private List<PairPhoto> _shopThumbsnailPhotos = new List<PairPhoto>();
        public List<PairPhoto> ShopThumbsnailPhotos
        {
            get { return _shopThumbsnailPhotos; }
            set { SetProperty(ref _shopThumbsnailPhotos, value); }
        }

        private int _isFollow;
        public int IsFollow
        {
            get { return _isFollow; }
            // Only 1 selects checkmark1.png; 0, 2 or -1 all show checkmark0.png. The image is
            // reassigned before SetProperty, so it is set even when IsFollow keeps its value,
            // while the IsFollow change event fires only for a new value.
            set
            {
                if (value == 1)
                {
                    CheckMarkImageSource = (ImageSource)"checkmark1.png";
                }
                else
                {
                    CheckMarkImageSource = (ImageSource)"checkmark0.png";
                }
                SetProperty(ref _isFollow, value);
            }
        }

        private ImageSource _checkMarkImageSource = (ImageSource)"checkmark0.png";
        public ImageSource CheckMarkImageSource
        {
            get { return _checkMarkImageSource; }
            set { SetProperty(ref _checkMarkImageSource, value); }
        }

        
        public CShop()
        {
        }

        public async Task UpdateWithJson(ShopJson json)
        {
            // A null json throws here before any property changes; each assignment below raises
            // its own change event only when the value differs.
            this.ShopId = json.ShopId;
            this.ShopName = json.ShopName;
            this.ShortShopName = json.ShortShopName;
            this.ShopInfo1 = json.ShopInfo1;
            this.ShopInfo2 = json.ShopInfo2;
            this.ShopInfo3 = json.ShopInfo3;
            this.ShopImageFilename = json.ShopImageFilename;
            this.ShopImageWidth = json.ShopImageWidth;
            this.ShopImageHeight = json.ShopImageHeight;
            this.Address = json.Address;
            this.Access = json.Access;
            this.Latitude = json.Latitude;
            this.Longitude = json.Longitude;
            this.ZoomLevel = json.ZoomLevel;
            this.CenterLatitude = json.CenterLatitude;
            this.CenterLongitude = json.CenterLongitude;
            this.InnerMapFilename = json.InnerMapFilename;
            this.Tel = json.Tel;
            this.BusinessHours = json.BusinessHours;
            this.Holiday = json.Holiday;
            this.HpUri = json.HpUri;
            this.ShopMessage = json.ShopMessage;
            // Must follow the assignments above, because the download uses the ShopImageFilename
            // and ShopId just copied from json.
            await UpdateImageAsync();            

            AppConfig appConfig = new AppConfig();
            // When IsServiceLorlezo is set, ShopImages is left unchanged and keeps whatever list
            // it had before.
            if (!appConfig.IsServiceLorlezo)
            {
                UpdateShopImages(json.ShopImages);
            }
        }


        public async Task UpdateImageAsync()
        {
            // The cast throws if the BaseAddressS3 resource holds something other than a string.
            string BaseAddress = (string)App.Current.Resources["BaseAddressS3"];
            // The third argument is "shop" plus the id, e.g. ShopId 12 gives "shop12", unlike the
            // detail photos below, which pass an empty string.
            var image = new CfHttpClientForImageDownload(BaseAddress, ShopImageFilename, "shop" + ShopId.ToString());
            // DownloadFileIfNeedAsync is awaited only when DownloadFileExists returns false;
            // FilePath is used in both cases.
            if (!image.DownloadFileExists())
            {
                await image.DownloadFileIfNeedAsync();
            }
            ShopImageSource = (ImageSource)image.FilePath;
        }

        private void UpdateShopImages(List<ShopImageJson> detailShopImages)
        {
            // A new list is assigned rather than the old one cleared, so SetProperty sees a new
            // reference and raises its event while the list is still empty; a null
            // detailShopImages then throws in the foreach after ShopImages is already emptied.
            this.ShopImages = new List<CShopImage>();
            foreach (var imageJson in detailShopImages)
            {
                CShopImage shopImage = new CShopImage();
                // UpdateImageSource later sets each entry's ImageSource.
                shopImage.UpdateWithJson(imageJson);
                ShopImages.Add(shopImage);
            }
        }

        // detail表示用に店舗詳細画像データを更新
        public async Task UpdateImageSource(double displayWidth)
        {
            string BaseAddress = (string)App.Current.Resources["BaseAddressS3"];

            // Runs the same main-image refresh as UpdateWithJson before the height is scaled.
            await UpdateImageAsync();

            // Keeps the aspect ratio at the given width: an 800x600 image on a 400-wide display
            // gives 600 * (400 / 800) = 300; the double division keeps the fraction until the
            // final cast truncates.
            this.ImageHeightOnView = (int)((double)ShopImageHeight * (displayWidth / ShopImageWidth));

            // Both cells of a row get half the display width as height, e.g. 400 gives 200.
            double photoHeight = displayWidth / 2;
            List<PairPhoto> photos = new List<PairPhoto>();
            int count = this.ShopImages.Count;
            // i advances twice per pass, once inside the body and once in the header, so each pass
            // takes items i and i+1: five images give rows (0,1), (2,3) and (4,5), the last with
            // no right image; zero images give an empty list.
            for (int i = 0; i < count; i++)
            {
                // 左側飾り
                string sIndex0 = i.ToString();
                var photo0 = new CfHttpClientForImageDownload(BaseAddress, ShopImages[i].ImageFilename, "");          //キャッシュに保存しない
                if(!photo0.DownloadFileExists())
                {
                    await photo0.DownloadFileIfNeedAsync();
                }
                ImageSource source0 = (ImageSource)photo0.FilePath;
                ShopImages[i].ImageSource = source0;   // 写真ビューアーでも同じ画像

                // 右側飾り
                i++;
                string sIndex1 = i.ToString();
                // Kept when i reaches count, so an odd last row has no downloaded right image
                // while Index1 still holds the out-of-range index.
                ImageSource source1 = (ImageSource)"";
                if (i < count)
                {
                    var photo1 = new CfHttpClientForImageDownload(BaseAddress, ShopImages[i].ImageFilename, "");      //キャッシュに保存しない
                    if (!photo1.DownloadFileExists())
                    {
                        await photo1.DownloadFileIfNeedAsync();
                    }
                    source1 = (ImageSource)photo1.FilePath;
                    ShopImages[i].ImageSource = source1;
                }
                PairPhoto pair = new PairPhoto()
                {
                    Index0 = sIndex0,
                    Source0 = source0,
                    H0 = photoHeight,
                    Index1 = sIndex1,
                    Source1 = source1,
                    H1 = photoHeight
                };
                photos.Add(pair);
            }
            // Assigned once after all downloads finish, so the bound view gets a single change
            // event carrying every row.
            this.ShopThumbsnailPhotos = photos;
        }
    }
}
