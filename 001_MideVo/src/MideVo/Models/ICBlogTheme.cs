/*
 * Pairs a blog article class with a theme name, the two values GetBlogs takes.
 */
using FenmeTra;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICBlogTheme
    {
        BlogArticleClass BlogArticleClass { get; set; }  // クラス区分
        string BlogArticleThemeName { get; set; }  // テーマ名
    }

}
