/*
 * Holds a member's registration data: name and kana, gender, birth date parts, contact and
 * address, a password, and answers to the survey fields. JsonIgnore members carry working state
 * for the join and update calls: API responses, joined display names, registration mode, service
 * and article ids, push setting, card and barcode data, and the PIN. Schemas lists the survey
 * definitions shown on the join screens.
 */
using FenmeTra;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICMember : INotifyPropertyChanged
    {
        string LastName { get; set; }         // 姓
        string FirstName { get; set; }        // 名
        string LastKana { get; set; }         // 姓カナ
        string FirstKana { get; set; }        // 名カナ
        Gender Gender { get; set; }           // 性別 1:男 2:女
        /// <summary>
        /// The birth date is three separate ints, so no single field rules out an impossible date
        /// such as February 31.
        /// </summary>
        int BirthYear { get; set; }           // 生年
        int BirthMonth { get; set; }          // 生月
        int BirthDay { get; set; }            // 生日
        string Tel { get; set; }              // 電話番号
        string ZipCode { get; set; }          // 郵便番号
        Pref Pref { get; set; }               // 都道府県区分 1:北海道 ... 47:沖縄県
        string Addr1 { get; set; }            // 住所１：市区町村
        string Addr2 { get; set; }            // 住所２：町域
        string Addr3 { get; set; }            // 住所３：番地
        string MailAddress { get; set; }      // メールアドレス
        string SpPassword { get; set; }       // PCサイト、マイページパスワード
        string[] Field { get; set; }          // 自由入力項目
        int[] SingleSel { get; set; }         // 単一選択項目
        /// <summary>
        /// A jagged array, so each inner array can have its own length.
        /// </summary>
        int[][] MultiSel { get; set; }        // 複数選択項目

        /// <summary>
        /// Both API response objects are settable and marked JsonIgnore, so they are meant to stay
        /// out of serialized data.
        /// </summary>
        [JsonIgnore]
        CMemberPostRes MemberPostResFromApi { get; set; }   // 入会API応答の会員登録情報
        [JsonIgnore]
        CMemberPutRes MemberPutResFromApi { get; set; }     // 会員情報更新API応答の会員登録情報
        /// <summary>
        /// MemberName and MemberNameKana are settable rather than computed, so changing LastName or
        /// FirstName does not by this contract update them.
        /// </summary>
        [JsonIgnore]
        string MemberName { get; set; }         // 会員名(姓名連結)
        [JsonIgnore]
        string MemberNameKana { get; set; }     // 会員名(姓名連結)のカタカナ
        [JsonIgnore]
        RegMode RegMode { get; set; }           // 会員登録モード 0:新規登録 1:他サービス会員化 2:同意済 3:カードから仮登録(不完全情報) 4:カードから会員化(情報不足)
        [JsonIgnore]
        string ServiceBarcode { get; set; }     // サービスバーコード
        [JsonIgnore]
        int ServiceId { get; set; }             // サービスID
        [JsonIgnore]
        int ArticleId { get; set; }             // 記事ID(入会画面等表示記事があればそのID値)
        [JsonIgnore]
        IsEnable IsPush { get; set; }           // プッシュ配信設定：送付可否(True:許可する、False:許可しない。値域Flags)
        [JsonIgnore]
        IsFromCard IsFromCard { get; set; }     // カードからの処理フラグ(True:カード貸与からNOバーコード入力時/False:アプリから)
        [JsonIgnore]
        string CardBarcode { get; set; }        // カードバーコード
        [JsonIgnore]
        string Pin { get; set; }                // ４桁Pin
        [JsonIgnore]
        string MemberBarcode { get; set; }      // 会員バーコード
        [JsonIgnore]
        ImageSource MemberBarcodeImage { get; set; }    // 会員バーコードイメージ

        [JsonIgnore]
        string Option1 { get; set; }
        [JsonIgnore]
        string Option2 { get; set; }

        /// <summary>
        /// Unlike the members just above it, Schemas is not marked JsonIgnore.
        /// </summary>
        List<CSchema> Schemas { get; set; }     // 入会画面または記事付随入会画面で表示するアンケート項目定義一覧
    }
}
