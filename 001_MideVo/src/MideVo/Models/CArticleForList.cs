using Prism.Mvvm;

namespace MideVo.Models
{
    /// <summary>
    /// One row of the two-column news list. CNews.UpdateArticleList builds the rows in pairs; when
    /// the count is odd, RArticle is an empty placeholder.
    /// </summary>
    public class CArticleForList : BindableBase
    {
        private CArticle _lArticle;
        public CArticle LArticle { get { return _lArticle; } set { SetProperty(ref _lArticle, value); } }     // 左側の記事
        private CArticle _rArticle;
        public CArticle RArticle { get { return _rArticle; } set { SetProperty(ref _rArticle, value); } }     // 右側の記事

        public CArticleForList()
        {
        }
    }
}
