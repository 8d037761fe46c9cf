/*
 * Turns API result codes into user-facing Japanese messages and holds the app's fixed message
 * texts as static readonly strings. MessageWithResult first builds a generic text that includes
 * the numeric code. It swaps in an HTTP-failure text for values from 401 to 510. A switch then
 * replaces either of these with a dedicated message for each listed Result member.
 * MessageWithLoginFail picks one of three login-failure texts by an integer type. The remaining
 * fields are constant texts grouped by screen under the headings in the class.
 */
using FenmeTra;

namespace MideVo {
    //////////////////
    // メッセージ系
    // APIの戻り値をアプリのメッセージに変更したり、特定のメッセージを定義したり
    //////////////////
    class Message {
        // APIのResultをメッセージにして返します
        static public string MessageWithResult(Result result) {
            // 何かエラーだったら
            var msg = Message.ResultUnknown + "\n[ Code : " + ((int)result).ToString() + " ]"; ;
            // The default above prints the raw enum number, e.g. an unlisted value 999 gives
            // ResultUnknown, a newline and "[ Code : 999 ]". The bounds are strict, so only 401
            // through 510 qualify, and 400 and 511 keep the ResultUnknown text. An unlisted value
            // 404 gives HttpError plus "[ Code : 404 ]".
            if (400 < (int)result && (int)result < 511) {
                msg = Message.HttpError + "\n[ Code : " + ((int)result).ToString() + " ]"; ;
            }
            // Runs after the range check, so a listed member overrides both defaults even if its
            // value lies in 401–510. These specific texts never get the "[ Code : ... ]" suffix.
            // Any bracketed number they show is literal text in the string, not derived from
            // result.
            switch (result) {
                // ParamInvalid maps to a generic retry message, not to a description of the bad
                // parameter.
                case Result.ParamInvalid: msg = Message.ApiErrorParamInvalid; break; //パラメータが不正です。
                case Result.InsufficientFunds: msg = Message.ApiErrorInsufficientFunds; break; //残高不足
                case Result.Overflow: msg = Message.ApiErrorOverflow; break; //金額・ポイントの計算結果が上限値を超過している
                case Result.Withdrawal: msg = Message.ApiErrorWithdrawal; break; //退会済みの会員
                case Result.OnetimeInvalid: msg = Message.ApiErrorOnetimeInvalid; break; //アプリ用ワンタイムコード時間切れ
                case Result.BarcodeInvalid: msg = Message.ApiErrorBarcodeInvalid; break; //アプリ用バーコードが不正
                case Result.UnregMailaddr: msg = Message.ApiErrorUnregMailaddr; break; //未登録のメールアドレス
                case Result.MemberNumberInvalid: msg = Message.ApiErrorMemberNumberInvalid; break; //会員番号が不正
                case Result.ReceiptInvalid: msg = Message.ApiErrorReceiptInvalid; break; //レシート番号が不正
                case Result.ServiceNotWorking: msg = Message.ApiErrorServiceNotWorking; break; //サービス不可能
                case Result.RegistMailSendErr: msg = Message.ApiErrorRegistMailSendErr; break; //認証メール送信エラー
                case Result.RegMailaddr: msg = Message.ApiErrorRegMailaddr; break; //登録済みのメールアドレス
                case Result.ArticleInvalid: msg = Message.ApiErrorArticleInvalid; break; //記事見つからない
                case Result.NotMember: msg = Message.ApiErrorNotMember; break; //会員チェックで見つからない
                case Result.IgnoreBarcodeOrPin: msg = Message.ApiErrorIgnoreBarcodeOrPin; break; //アプリ用バーコードかPINが不正
                case Result.RegisteredServices: msg = Message.ApiErrorRegisteredServices; break; //サービスは既に会員登録済み
                case Result.ShopCodeInvalid: msg = Message.ApiErrorShopCodeInvalid; break; //店舗コードが不正
                case Result.ModeDifference: msg = Message.ApiErrorModeDifference; break; //モード指定に相違が見つかった
                case Result.TargetReceipt: msg = Message.ApiErrorTargetReceipt; break; //参照されているレシートは取消できない
                case Result.MailSendErrV2: msg = Message.ApiErrorMailSendErrV2; break; //メールの送信に失敗しました
                case Result.CouponInvalid: msg = Message.ApiErrorCouponInvalid; break; //無効クーポンID
                case Result.UsedCoupon: msg = Message.ApiErrorUsedCoupon; break; //すでに利用されたクーポン
                case Result.TradingHalts: msg = Message.ApiErrorTradingHalts; break; //取引停止
                case Result.BalanceLimit: msg = Message.ApiErrorBalanceLimit; break; //残高制限上限
                case Result.UseLimit: msg = Message.ApiErrorUseLimit; break; //消化制限上限
                case Result.AddLimit: msg = Message.ApiErrorAddLimit; break; //付与制限上限
                case Result.HistoryNotFound: msg = Message.ApiErrorHistoryNotFound; break; //先頭レシートが見つかりません
                case Result.NonCancellablePeriod: msg = Message.ApiErrorNonCancellablePeriod; break; //キャンセル可能な期間外のため
                case Result.BlogNotFound: msg = Message.ApiErrorBlogNotFound; break; //ブログが見つからない
                case Result.NonFollowed: msg = Message.ApiErrorNonFollowed; break; //フォロー対象が見つからない
                case Result.AppKeyInvalid: msg = Message.ApiErrorAppKeyInvalid; break; //不正なアプリキー（store/android/キーが不正です。の文言あり）
                // LoginFail maps to the same text as MessageWithLoginFail(0); the card-number and
                // migration variants are reached only through that method.
                case Result.LoginFail: msg = Message.ApiErrorLoginFail; break; //ログイン失敗
                case Result.IPBlocked: msg = Message.ApiErrorIPBlocked; break; //登録IPと異なるIPからのアクセス
                case Result.IPLocked: msg = Message.ApiErrorIPLocked; break; //アカウントがIPロック状態
                case Result.AccoutLocked: msg = Message.ApiErrorAccoutLocked; break; //アカウントがロック状態
                case Result.TokenInvalid: msg = Message.ApiErrorTokenInvalid; break; //認証トークンが不正
                case Result.IgnoreTerminalStatus: msg = Message.ApiErrorIgnoreTerminalStatus; break; //端末状態が不正
                case Result.OtherLogin: msg = Message.ApiErrorOtherLogin; break; //他に勝ち勝ログインされた（会員NO間違えた、も表示しちゃう）店舗アプリ用
                case Result.ShopClosed: msg = Message.ApiShopClosed; break; //閉店
                case Result.DupReceipt: msg = Message.ApiErrorDupReceiptInvalid; break; //取消済など重複レシート
                case Result.ExecuteAtInvalid: msg = Message.ApiExecuteAtInvalid; break; //実行日時が不正
                case Result.APINotReady: msg = Message.ApiAPINotReady; break; //エラーメッセージ不明
                // These three cover HTTP-level failures by name. Because the switch runs last,
                // they replace the generic HttpError text whatever their numeric value.
                case Result.Other403: msg = Message.ApiOther403; break; //403返しても、独自コードなし（ブラウザからリクエスト）
                case Result.HttpConnectForbidden: msg = Message.ApiHttpConnectForbidden; break; //通信して403エラーが返ってきたけど、エラーコードの message 種類が読み取れない
                case Result.HttpConnectNotFound: msg = Message.ApiHttpConnectNotFound; break; //通信しそも404エラーが返ってきた。メッセージが取れない（あるはずがない）
                // Database, barcode-issue and assertion failures all map to the same retry-later
                // wording, differing only in the bracketed number.
                case Result.DbUpdateException: msg = Message.ApiErrorDbUpdateException; break; //DbUpdateExceptionが発生
                case Result.CreateBarcodeFail: msg = Message.ApiCreateBarcodeFail; break; //gw用バーコード発行不可
                case Result.DbException: msg = Message.ApiErrorDbException; break; //DbExceptionが発生
                case Result.Assert: msg = Message.ApiAssert; break; //独自assertが発生する（予期しないレスポンス）
                case Result.ConnectError: msg = Message.ApiErrorConnectError; break; //通信エラー時
                case Result.NetworkUnavailableError: msg = Message.ApiNetworkUnavailableError; break; //インターネット利用不可
                case Result.ApiExceptionError: msg = Message.ApiErrorApiExceptionError; break; //通信エラー時
                case Result.HttpStatusOkButJsonInvalid: msg = Message.ApiErrorHttpStatusOkButJsonInvalid; break; //200返しても、独自コードなし（ブラウザからリクエスト）
                case Result.HttpStatusErrAndJsonInvalid: msg = Message.ApiErrorHttpStatusErrAndJsonInvalid; break; //通信して400系のエラーが返ってきたけど、エラーコードの message 種類が読み取れない
                case Result.HttpStatusErrAndJsonNotFound: msg = Message.ApiErrorHttpStatusErrAndJsonNotFound; break; //通信しそも404エラーが返ってきた。メッセージが取れない（あるはずがない）
                // There is no default case: unlisted members keep the text chosen before the
                // switch.
                case Result.GooodsCountZero: msg = Message.ApiGooodsCountZero; break; //商品検索０件
            }
            // Never null, because every path assigns a text before reaching here.
            return msg;
        }

        // ログインの失敗原因によってメッセージを切り替えて返す
        static public string MessageWithLoginFail(int errorType) {
            // Starts empty, so any errorType other than 0, 1 or 2, including negative values,
            // returns an empty string rather than a message.
            string ret = "";
            // 0 gives the e-mail/password wording, 1 the card-number/password wording and 2 the
            // migration wording; all three carry the same bracketed number.
            if ( errorType == 0 ) {
                ret = Message.ApiErrorLoginFail;
            } else if ( errorType == 1) {
                ret = Message.ApiErrorLoginFail2;
            } else if ( errorType == 2) {
                ret = Message.ApiErrorLoginFail3;
            }
            return ret;
        }

        //////////
        // 共通
        //////////
        static public readonly string ResultUnknown = "システムエラー（未定義のエラー）";
        /// <summary>
        /// Like ResultUnknown above, HttpError is a fallback in MessageWithResult that gets the
        /// code line appended; its own text already contains a \n line break.
        /// </summary>
        static public readonly string HttpError = "情報の取得に失敗しました。\nしばらくしてから再度実行してください。";
        static public readonly string Error = "エラーが発生しました";
        /// <summary>
        /// Same wording as ApiErrorParamInvalid and ApiOther403, but without their bracketed
        /// numbers.
        /// </summary>
        static public readonly string IntervalRetry = "エラーが発生しました。しばらくしてから、もう一度お試しください";

        //////////
        // ログイン/新規会員登録
        //////////

        // ログイン
        static public readonly string EntryEmptyUserNumberOrEmail = "「ユーザー番号またはメールアドレス」を入力してください。";
        /// <summary>
        /// Input-check texts for the login section; they carry no bracketed number.
        /// </summary>
        static public readonly string EntryEmptyEmail = "メールアドレスを入力してください。";
        static public readonly string EntryEmptyCardNumber = "カード番号を入力してください。";
        static public readonly string EntryEmptyPinOrPassword = "「PINまたはパスワード」を入力してください。";
        static public readonly string EntryEmptyPassword = "パスワードを入力してください。";
        static public readonly string EntryEmailNotFound = "このメールアドレスは登録されていません。";
        /// <summary>
        /// The one-hour wait appears only in the text; nothing in this class enforces that timing.
        /// </summary>
        static public readonly string LoginBlock = "繰り返しログインに失敗したため、ログインがブロックされました。1時間以上待ってからお試しください。";
        /// <summary>
        /// ConnetError, spelled as it stands, is separate from ApiErrorConnectError and
        /// ApiNetworkUnavailableError, which MessageWithResult uses for connection failures.
        /// </summary>
        static public readonly string ConnetError = "通信に失敗しました。モバイルデータ通信またはWi-Fiの接続をご確認ください。";

        static public readonly string ServicePinError = "読み取ったPINが違います。";

        static public readonly string UriInvalid = "指定されたURLが有効ではありません。";
        static public readonly string UriEmpty = "URLが指定されていません。";
        static public readonly string ServiceAlreadyRegistered = "登録済みのサービスです。";
        static public readonly string BarcodeInvalid = "対象外のバーコードです。";

        /// <summary>
        /// From here on, each API text ends with a bracketed number fixed in the string, and
        /// MessageWithResult returns these unchanged. Several entries, such as ShopCodeInvalid,
        /// CouponInvalid and BlogNotFound, share identical wording and differ only in that number.
        /// </summary>
        static public readonly string ApiErrorParamInvalid = "エラーが発生しました。しばらくしてから、もう一度お試しください[40000]";
        static public readonly string ApiErrorInsufficientFunds = "残高不足が発生しました。[40300]";
        static public readonly string ApiErrorOverflow = "金額・ポイントの計算結果が上限値を超過しています。[40301]";
        static public readonly string ApiErrorWithdrawal = "退会済みの会員のためログアウトしました。[40302]";
        static public readonly string ApiErrorOnetimeInvalid = "時間切れのワンタイムバーコードです。[40303]";
        static public readonly string ApiErrorBarcodeInvalid = "バーコードが不正です。[40304]";
        static public readonly string ApiErrorUnregMailaddr = "メールアドレスが登録されていません。 [40305]";
        static public readonly string ApiErrorMemberNumberInvalid = "会員番号が不正です。[40306]";
        static public readonly string ApiErrorReceiptInvalid = "レシート番号が不正です。[40307]";
        static public readonly string ApiErrorServiceNotWorking = "情報の取得に失敗しました。しばらくたってからお試しください。[40308]";
        static public readonly string ApiErrorRegistMailSendErr = "認証メールの送信に失敗しました。[40309]";
        static public readonly string ApiErrorRegMailaddr = "メールアドレスは既に使用されています。[40310]";
        static public readonly string ApiErrorArticleInvalid = "無効な記事が指定されました。[40311]";
        static public readonly string ApiErrorNotMember = "会員の確認ができませんでした。[40312]";
        static public readonly string ApiErrorIgnoreBarcodeOrPin = "バーコード番号またはPINが不正です。[40313]";
        static public readonly string ApiErrorRegisteredServices = "サービスは既に会員登録済みです。[40314]";
        static public readonly string ApiErrorShopCodeInvalid = "情報の取得に失敗しました。しばらくたってからお試しください。[40315]";
        static public readonly string ApiErrorModeDifference = "モード指定に相違が見つかりました。[40316]";
        static public readonly string ApiErrorTargetReceipt = "参照されているレシートは取消できません。[40317]";
        static public readonly string ApiErrorMailSendErrV2 = "メールの送信に失敗しました。[40318]";
        static public readonly string ApiErrorCouponInvalid = "情報の取得に失敗しました。しばらくたってからお試しください。[40319]";
        static public readonly string ApiErrorUsedCoupon = "このクーポンは使用済みのため、ご利用いただけません。[40320]";
        static public readonly string ApiErrorTradingHalts = "取引を停止しています。[40321]";
        static public readonly string ApiErrorBalanceLimit = "残高上限を超過しています。[40322]";
        static public readonly string ApiErrorUseLimit = "消化上限を超過しています。[40323]";
        static public readonly string ApiErrorAddLimit = "付与上限を超過しています。[40324]";
        static public readonly string ApiErrorHistoryNotFound = "履歴が見つかりませんでした。[40325]";
        static public readonly string ApiErrorNonCancellablePeriod = "キャンセル可能な期間外です。[40326]";
        static public readonly string ApiErrorBlogNotFound = "情報の取得に失敗しました。しばらくたってからお試しください。[40327]";
        static public readonly string ApiErrorNonFollowed = "フォロー対象が見つかりませんでした。[40328]";
        static public readonly string ApiErrorAppKeyInvalid = "エラーが発生しました。アプリの再ダウンロードが必要です。[40330]";
        /// <summary>
        /// Three login-failure variants share one bracketed number. MessageWithLoginFail chooses
        /// among all three, while MessageWithResult uses only this first one.
        /// </summary>
        static public readonly string ApiErrorLoginFail = "ご指定いただいたメールアドレスとパスワードでは会員の確認ができませんでした。[40331]";
        static public readonly string ApiErrorLoginFail2 = "ご指定いただいたカード番号とパスワードでは会員の確認ができませんでした。[40331]";
        static public readonly string ApiErrorLoginFail3 = "移行手続きに失敗しました。会員の確認ができませんでした。[40331]";
        static public readonly string ApiErrorIPBlocked = "登録IPと異なるIPからのアクセスされています。[40332]";
        /// <summary>
        /// IPLocked and AccoutLocked show the same sentence and differ only by their numbers.
        /// </summary>
        static public readonly string ApiErrorIPLocked = "アカウントはロック状態となっています。[40333]";
        static public readonly string ApiErrorAccoutLocked = "アカウントはロック状態となっています。[40334]";
        static public readonly string ApiErrorTokenInvalid = "認証に失敗しました。ログインし直してください。[40335]";
        static public readonly string ApiErrorIgnoreTerminalStatus = "端末状態が不正です。[40336]";
        static public readonly string ApiErrorOtherLogin = "他の端末でログインされたためログアウトしました。[40337]";
        static public readonly string ApiShopClosed = "こちらの店舗は閉店致しました。[40338]";
        static public readonly string ApiErrorDupReceiptInvalid = "不正なレシート番号です。[40360]";
        static public readonly string ApiExecuteAtInvalid = "実行日時が不正です。[40361]";
        static public readonly string ApiAPINotReady = "ただいま準備中です。しばらく経ってからお試しください。[40362]";
        static public readonly string ApiOther403 = "エラーが発生しました。しばらくしてから、もう一度お試しください[40399]";
        static public readonly string ApiHttpConnectForbidden = "情報の取得に失敗しました。しばらくたってからお試しください。[40398]";
        static public readonly string ApiHttpConnectNotFound = "情報の取得に失敗しました。しばらくたってからお試しください。[40498]";
        static public readonly string ApiErrorDbUpdateException = "情報の取得に失敗しました。しばらくたってからお試しください。[50000]";
        static public readonly string ApiCreateBarcodeFail = "情報の取得に失敗しました。しばらくたってからお試しください。[50001]";
        static public readonly string ApiErrorDbException = "情報の取得に失敗しました。しばらくたってからお試しください。[50002]";
        static public readonly string ApiAssert = "情報の取得に失敗しました。しばらくたってからお試しください。[50099]";
        static public readonly string ApiErrorConnectError = "情報の取得に失敗しました。しばらくたってからお試しください。[90000]";
        /// <summary>
        /// The only API text in this block without a bracketed number.
        /// </summary>
        static public readonly string ApiNetworkUnavailableError = "インターネットに接続できません。接続可能な状態で再度お試しください。";
        static public readonly string ApiErrorApiExceptionError = "情報の取得に失敗しました。しばらくたってからお試しください。[90100]";
        static public readonly string ApiErrorHttpStatusOkButJsonInvalid = "情報の取得に失敗しました。しばらくたってからお試しください。[90101]";
        static public readonly string ApiErrorHttpStatusErrAndJsonInvalid = "情報の取得に失敗しました。しばらくたってからお試しください。[90102]";
        static public readonly string ApiErrorHttpStatusErrAndJsonNotFound = "情報の取得に失敗しました。しばらくたってからお試しください。[90103]";
        static public readonly string ApiGooodsCountZero = "該当の商品は登録がございません。[90200]";

        //////////
        // ログイン情報送信
        //////////
        static public readonly string ReminderSuccess = "ログイン情報をメールで送信しました。";
        static public readonly string ReminderResetCodeUnknownError = "（仮）確認コードが取得できませんでした。 ＜＜＜ どんなときに取得できない？取得できないとどうなる？それによってメッセージ変更";

        //////////
        // 会員情報
        //////////
        static public readonly string SendEmailSuccess = "確認メールを送信しました。メールが届かない場合は、設定画面よりメールアドレスをご確認ください。";
        /// <summary>
        /// Worded as a yes/no confirmation question rather than as an error.
        /// </summary>
        static public readonly string DialogEmptyEmail = "メールアドレスを登録しない場合、ユーザーIDとPINを忘れると、貯まったポイントが使えなくなります。よろしいですか。";
    }
}
