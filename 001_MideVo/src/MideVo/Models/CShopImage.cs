/*
 * Holds one shop photo's file name, caption and pixel size as bindable properties, filled from a
 * ShopImageJson. ImageSource is left out of JSON and starts as a placeholder image name, so a
 * photo shows something before its file is set.
 */
using FenmeTra;
using Newtonsoft.Json;
using Prism.Mvvm;
using Xamarin.Forms;

namespace MideVo.Models
{
    /// <summary>
    /// One detail photo of a shop. CShop downloads the files for the photo list.
    /// </summary>
    public class CShopImage : BindableBase, ICShopImage
    {
        private string _imageFilename = "";
        public string ImageFilename { get { return _imageFilename; } set { SetProperty(ref _imageFilename, value); } }
        private string _comment = "";
        public string Comment { get { return _comment; } set { SetProperty(ref _comment, value); } }
        private int _width;
        public int Width { get { return _width; } set { SetProperty(ref _width, value); } }
        private int _height;
        public int Height { get { return _height; } set { SetProperty(ref _height, value); } }
        private ImageSource _imageSource = "NoImageEmpty.png";
        [JsonIgnore]
        public ImageSource ImageSource { get { return _imageSource; } set { SetProperty(ref _imageSource, value); } }

        public CShopImage()
        {
        }

        /// <summary>
        /// Copies the four JSON fields only; ImageSource is not touched, so an image already set
        /// stays.
        /// </summary>
        public void UpdateWithJson(ShopImageJson json)
        {
            this.ImageFilename = json.ImageFilename;
            this.Comment = json.Comment;
            this.Width = json.Width;
            this.Height = json.Height;
        }
    }
}
