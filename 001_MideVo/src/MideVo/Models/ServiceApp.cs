/*
 * Contracts for the service, shop, user and YouTube data objects. They cover a service detail with
 * its rank settings, shop categories and per-app settings; shops with map coordinates and images;
 * the user record with its account operations; and YouTube playlists, their items and videos. All
 * of them except ICShopCategory raise property-change notifications. Members marked JsonIgnore
 * hold screen-side values such as ImageSource objects, follow states and last-connection times,
 * and every asynchronous operation returns Task<Result>.
 */
using MideVo.Utilities;
using FenmeTra;
using Plugin.Geolocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Xamarin.Forms;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using PanCardView;
using Xamarin.Forms.GoogleMaps;
using Newtonsoft.Json;
using System.Runtime.InteropServices.ComTypes;

namespace MideVo.Models
{
    public interface ICServiceApp : INotifyPropertyChanged
    {
        int AppId { get; set; }
        string LowestVersion { get; set; }
        int ScreenStartNumber { get; set; }

        ObservableCollection<CScreen> Screens { get; set; }

        ObservableCollection<CHomeImage> HomeImages { get; set; }
        ObservableCollection<CCarouselImage> CarouselImages { get; set; }

        [JsonIgnore]
        bool IsUnavailableVerson { get; set; }
        [JsonIgnore]
        bool IsDisplayCustomButtonsOnHome { get; set; }
        /// <summary>
        /// HomeImagesOnDisplay is JsonIgnore and separate from the serialized HomeImages
        /// collection.
        /// </summary>
        [JsonIgnore]
        ObservableCollection<CHomeImage> HomeImagesOnDisplay { get; set; }

        void VersionChkeck(string version);
    }

    public interface ICServiceDetail : INotifyPropertyChanged
    {
        int ServiceId { get; set; }
        string MainPointName { get; set; }
        ServiceStatus ServiceStatus { get; set; }
        AppTypeForService AppTypeForService { get; set; }
        FollowMode FollowMode { get; set; }
        IsEnable IsRankEnable { get; set; }
        string BannerImageFilename { get; set; }
        string PointRule { get; set; }
        RankUnit RankUnit { get; set; }
        RankCount RankCount { get; set; }
        RankType RankType { get; set; }
        /// <summary>
        /// There are five rank names but only four thresholds, Rankup2 to Rankup5, so the first
        /// rank has no threshold field.
        /// </summary>
        string RankName1 { get; set; }
        string RankName2 { get; set; }
        string RankName3 { get; set; }
        string RankName4 { get; set; }
        string RankName5 { get; set; }
        int Rankup2 { get; set; }
        int Rankup3 { get; set; }
        int Rankup4 { get; set; }
        int Rankup5 { get; set; }
        ObservableCollection<CShopCategory> ShopCategorys { get; set; }
        ObservableCollection<CServiceApp> ServiceApps { get; set; }
        ObservableCollection<CBlogTheme> BlogThemes { get; set; }

        [JsonIgnore]
        ObservableCollection<CSchema> Schemas { get; set; }
        /// <summary>
        /// ServiceApp, ScreenStartNumber and Screens are get-only and JsonIgnore here, whereas
        /// ICServiceApp declares ScreenStartNumber and Screens with setters.
        /// </summary>
        [JsonIgnore]
        CServiceApp ServiceApp
        {
            get;
        }
        [JsonIgnore]
        int ScreenStartNumber
        {
            get;
        }
        [JsonIgnore]
        ObservableCollection<CScreen> Screens
        {
            get;
        }
        [JsonIgnore]
        ObservableCollection<CShopGroupForList> ShopGroups { get; set; }
        /// <summary>
        /// Nullable, so null can stand for no recorded connection time.
        /// </summary>
        [JsonIgnore]
        DateTime? LastS3ConnentionTime { get; set; }

        CShop GetFirstShop();

        /// <summary>
        /// Follow categories and follow shops each have a Get and a Put operation returning
        /// Task&lt;Result&gt;.
        /// </summary>
        Task<Result> GetFollowCategories();
        Task<Result> GetFollowShops();
        Task<Result> PutFollowCategories();
        Task<Result> PutFollowShops();
    }

    public interface ICShop : INotifyPropertyChanged
    {
        int ShopId { get; set; }
        string ShopName { get; set; }
        string ShortShopName { get; set; }
        string ShopInfo1 { get; set; }
        string ShopInfo2 { get; set; }
        string ShopInfo3 { get; set; }
        string ShopImageFilename { get; set; }
        int ShopImageWidth { get; set; }
        int ShopImageHeight { get; set; }
        string Address { get; set; }
        string Access { get; set; }
        /// <summary>
        /// Besides the shop's own Latitude and Longitude, a separate centre point and a ZoomLevel
        /// are stored.
        /// </summary>
        double Latitude { get; set; }
        double Longitude { get; set; }
        int ZoomLevel { get; set; }
        double CenterLatitude { get; set; }
        double CenterLongitude { get; set; }
        string InnerMapFilename { get; set; }
        string Tel { get; set; }
        string BusinessHours { get; set; }
        string Holiday { get; set; }
        string HpUri { get; set; }
        string ShopMessage { get; set; }

        List<CShopImage> ShopImages { get; set; }

        [JsonIgnore]
        ImageSource ShopImageSource { get; set; }
        /// <summary>
        /// ImageHeightOnView is a JsonIgnore int, kept apart from the serialized ShopImageWidth and
        /// ShopImageHeight.
        /// </summary>
        [JsonIgnore]
        int ImageHeightOnView { get; set; }
        [JsonIgnore]
        List<PairPhoto> ShopThumbsnailPhotos { get; set; }
        /// <summary>
        /// IsFollow is an int rather than a bool, here and in ICShopCategory.
        /// </summary>
        [JsonIgnore]
        int IsFollow { get; set; }
        [JsonIgnore]
        ImageSource CheckMarkImageSource { get; set; }
    }

    /// <summary>
    /// The only interface in this file that does not extend INotifyPropertyChanged, so changes to
    /// its members raise no notifications through it.
    /// </summary>
    public interface ICShopCategory
    {
        int ShopCategoryId { get; set; }
        string ShopCategoryName { get; set; }
        List<CShop> Shops { get; set; }
        [JsonIgnore]
        int IsFollow { get; set; }
        [JsonIgnore]
        ImageSource CheckMarkImageSource { get; set; }
    }

    public interface ICShopImage : INotifyPropertyChanged
    {
        string ImageFilename { get; set; }
        string Comment { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        [JsonIgnore]
        ImageSource ImageSource { get; set; }
    }

    public interface ICUser : INotifyPropertyChanged
    {
        string UserNumber { get; set; }
        string Pin { get; set; }
        string AccessToken { get; set; }
        IsFromV1 IsFromV1 { get; set; }
        string DeviceToken { get; set; }
        string MailAddress { get; set; }
        int V1CardKey { get; set; }
        string V1CardSecret { get; set; }
        /// <summary>
        /// MemberNumber is JsonIgnore, unlike the credentials and tokens above it.
        /// </summary>
        [JsonIgnore]
        string MemberNumber { get; set; }

        Task<Result> AddUserAsync();
        Task<Result> EditUserAsync();
        Task<Result> DeleteUserAsync();
        Task<Result> AuthenticateUserAsync(string userNumberOrMail, string password);
    }

    public interface ICYouTubeChannel : INotifyPropertyChanged
    {
        string Title { get; set; }
        string PlaylistId { get; set; }
        CYouTubePlayListItems PlayListItems { get; set; }
        /// <summary>
        /// A GridLength width here, while ICYouTubeVideo uses an int Width and Height.
        /// </summary>
        GridLength Width { get; set; }
        bool IsSelected { get; set; }
    }

    public interface ICYouTubePlayListItems : INotifyPropertyChanged
    {
        string PlaylistId { get; set; }
        string NextPageToken { get; set; }
        int TotalResults { get; set; }
        int ResultsPerPage { get; set; }
        ObservableCollection<CYouTubeVideo> Items { get; set; }

        /// <summary>
        /// A nullable LastApiConnentionTime appears here and in ICYouTubePlayLists, both marked
        /// JsonIgnore.
        /// </summary>
        [JsonIgnore]
        DateTime? LastApiConnentionTime { get; set; }

        Task<Result> GetPlaylistItemsAsync(bool isGetNextPage);
    }

    public interface ICYouTubePlayLists : INotifyPropertyChanged
    {
        ObservableCollection<CYouTubeChannel> Items { get; set; }

        [JsonIgnore]
        DateTime? LastApiConnentionTime { get; set; }

        Task<Result> GetPlayListsAsync();
    }

    public interface ICYouTubeVideo : INotifyPropertyChanged
    {
        string Title { get; set; }
        string VideoId { get; set; }
        string ThumbnailUrl { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        [JsonIgnore]
        ImageSource VideoImageSource { get; set; }
    }
}
