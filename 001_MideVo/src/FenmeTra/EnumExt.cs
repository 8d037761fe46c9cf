/*
 * Maps four enum types to readable names by reflecting on their Display attributes. Each
 * DisplayName extension finds the enum member's own field and returns the Name of the first
 * DisplayAttribute on it. When the member has no such attribute, it returns the member identifier
 * instead. The methods share no state and can be called in any order.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    //----------------------------------------------------
    // 記事の属性ごとに区分 -->
    //----------------------------------------------------

    /// <summary>
    /// 記事の属性ごとに区分の拡張メソッド
    /// </summary>
    internal static class ArticleTypeExt
    {
        /// <summary>
        /// 項目の「属性：Display」にセットした名称を返す
        /// </summary>
        /// <returns>The name.</returns>
        /// <param name="value">Value.</param>
        public static String DisplayName(this ArticleType value, ServiceVersion serviceVersion)
        {
            // ToString yields the member identifier, and GetField uses it to find the enum's
            // static field, so the value must be a named member for a field to be found; false
            // excludes inherited attributes.
            var DisplayAttribute = value.GetType().GetField(value.ToString())
                      .GetCustomAttributes(typeof(DisplayAttribute), false)
                      as DisplayAttribute[];

            // The null-conditional guards a failed cast: a null array compares as not greater than
            // zero and falls through to the identifier.
            if (DisplayAttribute?.Length > 0)
            {
                // Only the first attribute is read, so a member marked [Display(Name = "A")]
                // returns "A"; an attribute that sets no Name returns null here rather than the
                // identifier.
                return DisplayAttribute[0].Name;
            }

            // A member without a Display attribute returns its own identifier, not its numeric
            // value.
            return value.ToString();
        }
    }
    //<-- 記事の属性ごとに区分 -----------------------------


    //----------------------------------------------------
    // クーポン（１） -->
    //----------------------------------------------------

    /// <summary>
    /// クーポン（１）の拡張メソッド
    /// </summary>
    internal static class CouponTypeExt
    {
        /// <summary>
        /// 項目の「属性：Display」にセットした名称を返す
        /// </summary>
        /// <returns>The name.</returns>
        /// <param name="value">Value.</param>
        public static String DisplayName(this CouponType value)
        {
            // Same lookup as the ArticleType version, applied to CouponType; the classes below
            // repeat it for AutoPublishType and RepKind.
            var DisplayAttribute = value.GetType().GetField(value.ToString())
                      .GetCustomAttributes(typeof(DisplayAttribute), false)
                      as DisplayAttribute[];

            if (DisplayAttribute?.Length > 0)
            {
                return DisplayAttribute[0].Name;
            }

            return value.ToString();
        }
    }
    //<-- クーポン（１） -----------------------------

    //----------------------------------------------------
    // 自動公開 -->
    //----------------------------------------------------

    /// <summary>
    /// 自動公開の拡張メソッド
    /// </summary>
    internal static class AutoPublishTypeExt
    {
        /// <summary>
        /// 項目の「属性：Display」にセットした名称を返す
        /// </summary>
        /// <returns>The name.</returns>
        /// <param name="value">Value.</param>
        public static String DisplayName(this AutoPublishType value)
        {
            var DisplayAttribute = value.GetType().GetField(value.ToString())
                      .GetCustomAttributes(typeof(DisplayAttribute), false)
                      as DisplayAttribute[];

            if (DisplayAttribute?.Length > 0)
            {
                return DisplayAttribute[0].Name;
            }

            return value.ToString();
        }
    }
    //<-- 自動公開 -----------------------------

    //----------------------------------------------------
    // 店舗追加入力欄（分別用） -->
    //----------------------------------------------------

    /// <summary>
    /// 店舗追加入力欄（分別用）の拡張メソッド
    /// </summary>
    internal static class RepKindExt
    {
        /// <summary>
        /// 項目の「属性：Display」にセットした名称を返す
        /// </summary>
        /// <returns>The name.</returns>
        /// <param name="value">Value.</param>
        public static String DisplayName(this RepKind value)
        {
            var DisplayAttribute = value.GetType().GetField(value.ToString())
                      .GetCustomAttributes(typeof(DisplayAttribute), false)
                      as DisplayAttribute[];

            if (DisplayAttribute?.Length > 0)
            {
                return DisplayAttribute[0].Name;
            }

            return value.ToString();
        }
    }
}
