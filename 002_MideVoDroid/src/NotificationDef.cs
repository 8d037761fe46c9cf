namespace MideVo.Droid
{
    /// <summary>
    /// 外部通知に関する定数を定義する
    /// </summary>
    public class NotificationDef
    {
        /// <summary>
        /// 外部通知のチャンネルID
        /// </summary>
        public static readonly string CHANNEL_ID = "my_notification_channel";

        /// <summary>
        /// チャンネル名
        /// </summary>
        public static readonly string CHANNEL_NAME = "お知らせ";

        /// <summary>
        /// 説明文
        /// </summary>
        public static readonly string CHANNEL_DESCRIPTION = "お知らせ";

        /// <summary>
        /// Only the static constants are used. MainActivity reads them to create the channel on API
        /// 26 and later.
        /// </summary>
        public NotificationDef()
        {
        }
    }
}
