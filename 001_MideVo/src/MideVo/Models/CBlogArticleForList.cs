using Prism.Mvvm;

namespace MideVo.Models
{
    /// <summary>
    /// One row of the two-column blog list. When the count is odd, RArticle is a placeholder with
    /// IsVisibleCell false.
    /// </summary>
    public class CBlogArticleForList : BindableBase
    {
        private CBlogArticle _lArticle;
        public CBlogArticle LArticle { get { return _lArticle; } set { SetProperty(ref _lArticle, value); } }     // 左側の記事
        private CBlogArticle _rArticle;
        public CBlogArticle RArticle { get { return _rArticle; } set { SetProperty(ref _rArticle, value); } }     // 右側の記事

        public CBlogArticleForList()
        {
        }
    }
}
