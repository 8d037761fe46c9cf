/*
 * Holds one service's identity, logo and JSON file names, registration state, card number, push
 * setting and member name, plus nested detail and member objects. Image sources, the banner flag,
 * display strings and the last API time are marked JsonIgnore.
 */
using FenmeTra;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace MideVo.Models
{
    // -----------------
    // サービス情報 - 個別サービスの各情報を保持する項目
    // -----------------
    public interface ICService : INotifyPropertyChanged
    {
        int ServiceId { get; set; }             // サービスID(API問い合わせ識別子)
        string ServiceName { get; set; }        // サービス名称
        string ShortName { get; set; }          // 店舗略称
        string CatchCopy { get; set; }          // サービスキャッチコピー
        string JsonFilename { get; set; }       // サービス詳細情報jsonファイル名
        string LogoImageFilename { get; set; }  // サービスロゴ画像ファイル名
        RegisterStatus RegisterStatus { get; set; }   // サービスの会員登録状態 0:未登録 1:登録済
        /// <summary>
        /// MemberNumberForView is a separate settable display form, so changing MemberNumber does
        /// not by this contract update it.
        /// </summary>
        string MemberNumber { get; set; }             // カード番号
        IsEnable IsPush { get; set; }                 // プッシュ配信設定：送付可否(True:許可する、False:許可しない。値域Flags)
        /// <summary>
        /// The service keeps its own LastName and FirstName alongside the nested Member, which has
        /// name fields of its own.
        /// </summary>
        string LastName { get; set; }                 // 姓
        string FirstName { get; set; }                // 名

        // ---------------------
        CServiceDetail ServiceDetail { get; set; }      // サービス詳細情報
        CMember Member { get; set; }                    // 会員情報
        // ---------------------

        [JsonIgnore]
        ImageSource LogoImageSource { get; set; }       // サービスロゴ画像
        [JsonIgnore]
        ImageSource BannerImageSource { get; set; }     // バナー画像
        /// <summary>
        /// Settable on its own rather than derived from BannerImageSource, so it and the image must
        /// be kept consistent by whoever sets them.
        /// </summary>
        [JsonIgnore]
        bool HasBunnerImage { get; set; }       // バナー画像の有無 true:バナー画像あり, false:バナー画像なし
        [JsonIgnore]
        string MemberNumberForView { get; set; }         // カード番号表示
        [JsonIgnore]
        string MemberName { get; set; }         // 会員名表示
        [JsonIgnore]
        DateTime? LastApiConnentionTime { get; set; }     // 最終API通信日時
    }
}
