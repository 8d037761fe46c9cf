using FenmeTra;
using Prism.Mvvm;

namespace MideVo.Models
{
    /// <summary>
    /// One blog theme of the service detail; the theme select page lists the themes of one class.
    /// </summary>
    public class CBlogTheme : BindableBase, ICBlogTheme
    {
        private BlogArticleClass _blogArticleClass;
        public BlogArticleClass BlogArticleClass { get { return _blogArticleClass; } set { SetProperty(ref _blogArticleClass, value); } }
        private string _blogArticleThemeName = "";
        public string BlogArticleThemeName { get { return _blogArticleThemeName; } set { SetProperty(ref _blogArticleThemeName, value); } }

        public CBlogTheme()
        {
        }

        public void UpdateWithJson(BlogThemeJson json)
        {
            this.BlogArticleClass = json.BlogArticleClass;
            this.BlogArticleThemeName = json.BlogArticleThemeName;
        }
    }
}
