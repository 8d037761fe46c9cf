/*
 * Holds fixed configuration values, error response shapes and ServiceStatus helpers. Setting
 * exposes static readonly numbers and a storage base address for other code to read. ErrResponce
 * carries a result and a message, and ErrResponceCustom1 adds a description and a method name.
 * ServiceStatusEx resolves Display names like the other enum extensions. EnumExtend sorts
 * ServiceStatus values into three lists that share no member, so at most one of isActive,
 * isClosedEP and isStop is true for a given status.
 */
namespace FenmeTra
{
    // システム全体で利用する数値を指定ください。

    public class Setting
    {
        /// S3のuriを指定ください。
        public static readonly string S3BaseUri = "https://s3-ap-northeast-1.amazonaws.com/file.v2prod.sample.example/";

        /// <summary>
        /// Service id used for the Lorlezo group; compared against service ids elsewhere, so
        /// changing it redirects every lookup that relies on it.
        /// </summary>
        public static readonly int LorlezoServiceId = 1;            // serviceId
        /// <summary>
        /// ポイント残高制限
        /// </summary>
        public static readonly int LorlezoPointBalanceLimit = 2000000;
        /// <summary>
        /// ポイント使用制限
        /// </summary>
        public static readonly int LorlezoPointUseLimit = 1000000;           // ポイント使用時の入力上限

        /// <summary>
        /// The value is in minutes, so any conversion to seconds multiplies by 60: 6 minutes is 360
        /// seconds.
        /// </summary>
        public static readonly int OnetimeBarcodeLimitMin = 6;      // ワンタイムバーコードの有効時間（単位：分）

        /// <summary>
        /// At 1,000,000,000 the cap stays below Int32.MaxValue (2,147,483,647), so an int can hold
        /// any value up to it.
        /// </summary>
        public static readonly int InputMaxNum = 1000000000;    // 入力欄に入力可能な最大値
    }
    public class ErrResponce
    {
        //result
        public Result result { get; set; }

        //message
        public string message { get; set; }
    }
   
    /// <summary>
    /// Extends the ErrResponce shape with two more strings; both are plain properties and stay null
    /// unless set.
    /// </summary>
    public class ErrResponceCustom1
    {
        //result
        public Result result { get; set; }

        //message
        public string message { get; set; }

        //user message 返却オプション
        public string description { get; set; }

        //実行メソッド
        public string correspondingMethod { get; set; }
    }

    public static class ServiceStatusEx
    {
        public static string DisplayName(this ServiceStatus value)
        {
            var DisplayAttribute = value.GetType().GetField(value.ToString())
                      .GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.DisplayAttribute), false)
                      as System.ComponentModel.DataAnnotations.DisplayAttribute[];

            if (DisplayAttribute?.Length > 0)
            {
                return DisplayAttribute[0].Name;
            }

            return value.ToString();
        }
    }

    //拡張メソッド
    public static class EnumExtend
    {
        //準備中・準備完了・Now Open・営業期間外・長期休業を true
        public static bool isActive(this ServiceStatus param)
        {
            switch (param)
            {
                case ServiceStatus.Opened:
                case ServiceStatus.BusinessPeriodOutside:
                case ServiceStatus.NowOpen:
                case ServiceStatus.NowClosed:
                case ServiceStatus.LongClosed:
                    return true;
            }
            // Any status not named in a case here, including an undefined numeric value, returns
            // false; the same holds in isClosedEP and isStop, so such a status makes all three
            // false.
            return false;
        }

        // 閉業・終了が ture
        public static bool isClosedEP(this ServiceStatus param)
        {
            switch (param)
            {
                case ServiceStatus.End:
                case ServiceStatus.Closed:
                    return true;
            }
            return false;
        }

        // ご利用停止中が ture
        public static bool isStop(this ServiceStatus param)
        {
            switch (param)
            {
                case ServiceStatus.Pause:
                case ServiceStatus.Stop:
                case ServiceStatus.InfomationNotPossibleClose:
                case ServiceStatus.InfomationNotPossibleEnd:
                    return true;
            }
            return false;
        }
    }
}
