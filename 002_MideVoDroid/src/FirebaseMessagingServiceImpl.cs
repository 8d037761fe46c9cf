/*
 * Turns incoming Firebase data messages into local notifications. Tapping a notification brings
 * MainActivity forward with the message fields as intent extras. The article id serves as both the
 * notification id and the pending-intent request code, so a repeated id replaces the earlier
 * notification. The file also holds V1UserInfoService, which reads stored user values from the
 * app's default SharedPreferences, one property per key. A missing key gives 0, false or an empty
 * string, and several properties return an empty string without reading anything.
 */
using Android.App;
using Android.Content;
using Android.Util;
using Firebase.Messaging;

using AndroidX.Core.App;
using AndroidX.Core.Content;


using Firebase.Iid;
using System.Collections.Generic;
using Xamarin.Forms;
using Newtonsoft.Json;
using MideVo.Models;
using MideVo.Utilities;
using PanCardView.Processors;
using Android.Media;

namespace MideVo.Droid
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class FirebaseMessagingServiceImpl : FirebaseMessagingService
    {
        public override void HandleIntent(Intent intent)
        {
            base.HandleIntent(intent);
        }


        /// <summary>
        /// 通知受信時の処理は以下(DataでのPUSH配信を前提にしている)
        /// </summary>
        /// <remarks>
        /// Data配信の場合,ハンドルされないので自前で処理する必要あり
        /// また,端末起動直後はOnMessageReceivedで受け取れない
        /// </remarks>
        public override void OnMessageReceived(RemoteMessage message)
        {
            if (message != null)
            {
                // Starts empty so that a message without a data payload still reaches
                // SendNotification.
                IDictionary<string, string> data = new Dictionary<string, string>();

                if (message.GetNotification() != null)
                {
                    var body = message.GetNotification().Body;
                }

                if (message.Data != null)
                {
                    // The incoming data replaces the empty dictionary wholesale; only its keys are
                    // used later.
                    data = message.Data;
                }

                SendNotification(data);
            }
        }


        /// <summary>
        /// 通知を表示する
        /// </summary>
        /// <remarks>通知IDが同じならなら上書き,違うならすべて通知される</remarks>
        private void SendNotification(IDictionary<string, string> data)
        {
            //レスポンスの中身
            string title = data["title"];                                //タイトル
            // Like title above, the body, articleid, articletype and filename fields are read with
            // the indexer. If a payload lacks any of them, KeyNotFoundException is thrown before
            // any notification is built.
            string body = data["body"];                                  //本文
            string articleid = data["articleid"];                        //記事ID(なければ0になる)
            string articletype = data["articletype"];                    //記事タイプ
            string filename = data["filename"];                    //ファイル名
            string expiretime = "";

            // 有効期限があれば取得
            if (data.ContainsKey("expire"))
            {
                // Expire is the only optional field; when it is absent, the extra below carries an
                // empty string.
                expiretime = data["expire"];
            }

            //通知通知ID(ここにintでID持たせないと多重に通知される)
            int messageId = int.Parse(articleid);

            // 通知画面タップ時の動作をオーガナイズ
            Context context = Android.App.Application.Context;
            Intent intent = new Intent(context, typeof(MainActivity));
            // With SingleTop, an already visible MainActivity is reused and receives this intent
            // through OnNewIntent, instead of a new instance being stacked.
            intent.SetFlags(ActivityFlags.SingleTop);

            // 取得値をOnCreateに引き渡す
            intent.PutExtra("title", title);
            intent.PutExtra("body", body);
            intent.PutExtra("articleid", articleid);
            intent.PutExtra("articletype", articletype);
            intent.PutExtra("filename", filename);
            // Every extra is always set, so the receiving activity never finds a key missing, only
            // empty.
            intent.PutExtra("expire", expiretime);

            // messageId comes from int.Parse(articleid), so "42" gives 42, and a non-numeric id
            // throws FormatException before this line. A distinct request code per article keeps
            // the pending intents of different notifications from overwriting each other's extras.
            // OneShot lets each one fire only once.
            PendingIntent pendingIntent = PendingIntent.GetActivity(context, messageId, intent, PendingIntentFlags.OneShot);

            // 通知をオーガナイズ
            var notifBuilder = new NotificationCompat.Builder(context, NotificationDef.CHANNEL_ID)
                .SetContentTitle(title)
                .SetContentText(body)
                .SetSmallIcon(Resource.Mipmap.notification)
                .SetAutoCancel(true)
                .SetPriority((int)NotificationPriority.High)
                .SetVisibility((int)NotificationVisibility.Public)
                .SetCategory("promo")
                .SetFullScreenIntent(PendingIntent.GetActivity(context, 0, new Intent(), PendingIntentFlags.Immutable), true)
                .SetContentIntent(pendingIntent);

            var notifMgr = Android.App.Application.Context.GetSystemService(Android.Content.Context.NotificationService) as NotificationManager;

            // 通知ステートバー
            var notification = notifBuilder.Build();
            // Notify with an id already on screen replaces that notification. A second message
            // with articleid "42" updates the first, while "43" appears alongside it.
            notifMgr.Notify(messageId, notification);
        }
    }

    // V1のユーザー情報を要素ごとに返すサービス
    class V1UserInfoService : IV1UserInfoService
    {
        // カード番号
        public int CardKey
        {
            get
            {
                // The card key is stored as a string and converted here.
                string str = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetString("PREFKEY_CARD_KEY", "");
                if (str == "")
                {
                    // An absent or empty value gives 0.
                    return 0;
                }

                // Any other stored text must be a valid int. For example, "1234" gives 1234, and a
                // non-numeric string throws FormatException.
                return int.Parse(str);
            }
        }

        // カード番号に対するシークレット
        public string CardSecret
        {
            get
            {
                // 通常、カード番号をシークレットに変換して運用するが
                // 変換されていない値が呼ばれることもある
                string str = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetString("PREFKEY_CARD_SECRET", "");

                // Returns whatever text is stored, or an empty string if the key is absent.
                return str;
            }
        }

        // メールアドレス
        public string MailAddress
        {
            get
            {
                string str = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetString("PREFKEY_MAILADDRESS", "");

                return str;

            }
        }

        // PUSH\メール配信希望
        public bool PreferenceAvailNotify
        {
            get
            {
                // Reads false when the flag has never been stored.
                bool pushAvail = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetBoolean("PREFKEY_PUSH_OK", false);

                return pushAvail;
            }
        }

        // 性別
        public int Gender
        {
            get
            {
                // This property and the three below it read values stored as ints, each returning
                // 0 when the key is absent.
                return Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetInt("PREFKEY_ATTRIBUTE_GENDER", 0);
            }
        }

        // 生年
        public int BirthYear 
        {
            get
            {
                return Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetInt("PREFKEY_ATTRIBUTE_BIRTH_YEAR", 0);
            }
        }

        // 生月
        public int BirthMonth
        {
            get
            {
                return Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetInt("PREFKEY_ATTRIBUTE_BIRTH_MONTH", 0);
            }
        }

        // 都道府県
        public int Prefecture
        {
            get
            {
                return Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetInt("PREFKEY_ATTRIBUTE_PREFECTURE", 0);
            }
        }

        // first launch
        public string PreferenceFirstLaunch
        {
            get
            {
                // 初回起動はバッサリ切り捨て
                return "";
            }
        }

        // update count
        public string UpdateCount 
        {
            get
            {
                // アップデートカウントはバッサリ切り捨て
                return "";
            }
        }

        // カード番号
        public string CardNumber
        {
            get
            {
                // Returned as stored text, with no parsing, unlike CardKey.
                string str = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetString("PREFKEY_CARD_NUMBER", "");

                return str;
            }
        }

        // ロード実行日
        public string LatestLoadTiming
        {
            get
            {
                // This property and the five after it return a constant empty string and never
                // touch SharedPreferences.
                return "";
            }
        }

        // 最終ロード実行日
        public string LatestLoadDate
        {
            get
            {
                return "";
            }
        }

        // 実行時のアプリバージョン
        public string LatestLoadAppVersion
        {
            get
            {
                return "";
            }
        }

        public string ActivationState
        {
            get
            {
                return "";
            }
        }

        public string MailRegisterDate
        {
            get
            {
                return "";
            }
        }

        public string AttributeInitialized
        {
            get
            {
                return "";
            }
        }

        // 会員番号
        public string MemberNumber
        {
            get
            {
                // Unlike the other keys, this one is lowercase with a sys_ prefix; it gives an
                // empty string when absent.
                string memberNumber = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetString("sys_prefkey_member_number", "");
                return memberNumber;
            }
        }
    }
}
