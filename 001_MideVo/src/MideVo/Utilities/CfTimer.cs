using System;

/// <summary>
/// time_tを使わず、int(秒)として扱う
/// </summary>
namespace MideVo.Utilities
{
    /// <summary>
    /// Time differences are handled as whole seconds in an int.
    /// </summary>
    class CfTimer
    {
        /// <summary>
        /// -1 marks a counter that is not running.
        /// </summary>
        public static readonly int ResetCount = -1;

        /// <summary>
        /// 日時の差分を取得
        /// </summary>
        /// <param name="dt1"></param>
        /// <param name="dt2"></param>
        /// <returns></returns>
        public static int CalcTimerCount(DateTime dt1, DateTime dt2)
        {
            // The result is positive when dt1 is later than dt2. Fractions are truncated, so 2.9
            // seconds gives 2.
            TimeSpan ts = dt1 - dt2;
            return (int)ts.TotalSeconds;
        }

        /// <summary>
        /// 公開日時が3日以内かどうかをチェック
        /// </summary>
        /// <returns></returns>
        public static bool CheckArticleIsNew(DateTime utcNow, DateTime releaseAt)
        {
            // An article is new when it was released within 3 days of utcNow. Pass both times in
            // the same kind, such as UTC.
            TimeSpan newLimit = new TimeSpan(3 /*Days*/, 0, 0, 0);

            // 3日以前の過去投稿
            if ((utcNow - newLimit) > releaseAt)
                return false;

            return true;
        }
    }
}
