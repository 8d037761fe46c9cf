/*
 * Describes a blog article. Its serialized fields cover the title, eye-catch URL, post time,
 * class, theme, shop and body. JsonIgnore view state adds image sources and a post-time text.
 * GetBlogArticle fetches one article asynchronously by service ID and blog article ID and returns
 * a Result.
 */
using Prism.Navigation;
using Newtonsoft.Json;

using System;
using System.ComponentModel;
using FenmeTra;
using System.Threading.Tasks;
using Prism.Mvvm;
using MideVo.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace MideVo.Models
{
    public interface ICBlogArticle : INotifyPropertyChanged
    {
        int BlogArticleId { get; set; }
        string BlogArticleTitle { get; set; }
        string EyeCatchUrl { get; set; }
        /// <summary>
        /// PostAt is nullable, so PostAtJpn and PostAtText have to handle an article with no post
        /// time.
        /// </summary>
        DateTime? PostAt { get; set; }
        BlogArticleClass BlogArticleClass { get; set; }
        string BlogArticleThemeName { get; set; }
        int ShopId { get; set; }
        string ShopName { get; set; }
        string BlogArticleUrl { get; set; }
        string Body { get; set; }
        /// <summary>
        /// IsVisibleCell has no JsonIgnore, so it is serialized together with the read and favorite
        /// flags.
        /// </summary>
        bool IsVisibleCell { get; set; }
        bool IsUnread { get; set; }
        bool IsFavorite { get; set; }

        [JsonIgnore] DateTime? PostAtJpn { get; }
        [JsonIgnore] string PostAtText { get; }
        [JsonIgnore] bool IsLoading { get; set; }
        [JsonIgnore] ImageSource EyeCatchImageSource { get; set; }
        [JsonIgnore] ImageSource NewIconSource { get; set; }
        [JsonIgnore] ImageSource FavoriteIconSource { get; set; }
        [JsonIgnore] ImageSource FavoriteIconSourceWithCircle { get; set; }
        [JsonIgnore] ImageSource LogoImageSource { get; set; }
        [JsonIgnore] ImageSource BannerImageSource { get; set; }

        void UpdateIsFavorite(bool isFavorite);
        Task<Result> GetBlogArticle(int serviceId, int blogArticleId);
    }
}
