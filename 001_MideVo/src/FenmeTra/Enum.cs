namespace FenmeTra
{
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// 発行先抽出条件_条項種別
    /// </summary>
    public enum OpportunityType
    {
        /// <summary>
        /// カード発行
        /// </summary>
        [Display(Name = "カード発行")]
        CardPublication = 0,

        /// <summary>
        /// 店舗端末で登録
        /// </summary>
        [Display(Name = "店舗端末で登録")]
        RegByShopTerminal = 1,

        /// <summary>
        /// サービスバーコード読み取り
        /// </summary>
        [Display(Name = "サービスバーコード読み取り")]
        RegByServiceBarcode = 2,

        /// <summary>
        /// ニュース
        /// </summary>
        [Display(Name = "ニュース")]
        RegByNews = 3,

        /// <summary>
        /// クーポン
        /// </summary>
        [Display(Name = "クーポン")]
        RegByCoupon = 4,

        /// <summary>
        /// 専用アプリインストール
        /// </summary>
        [Display(Name = "専用アプリインストール")]
        SpAppInstall = 5,

        /// <summary>
        /// 外部システムより登録
        /// </summary>
        [Display(Name = "外部システムより登録")]
        RegByExternal = 6,
    }

    /// <summary>
    /// 組織管理_組織位置
    /// </summary>
    public enum OrgPosition
    {
        /// <summary>
        /// 一次組織
        /// </summary>
        [Display(Name = "一次組織")]
        OrgPrimary = 0,

        /// <summary>
        /// 二次組織
        /// </summary>
        [Display(Name = "二次組織")]
        OrgSecondary = 1,
    }

    /// <summary>
    /// 支払方法
    /// </summary>
    public enum PaymentMethod
    {
        /// <summary>
        /// クレジットカード
        /// </summary>
        [Display(Name = "クレジットカード")]
        CreditCard = 0,

        /// <summary>
        /// 銀行振込
        /// </summary>
        [Display(Name = "銀行振込")]
        BankTransfer = 1,

        /// <summary>
        /// 口座振替
        /// </summary>
        [Display(Name = "口座振替")]
        AccountTransfer = 2,

        /// <summary>
        /// V1クレジットカード
        /// </summary>
        [Display(Name = "V1クレジットカード")]
        V1CreditCard = 3,

        /// <summary>
        /// V1未設定
        /// </summary>
        [Display(Name = "未設定")]
        V1NotSet = 4,
    }
    /// <summary>
    /// ポイント有効期限指定方法
    /// </summary>
    public enum PointExpireSpecifiedMethod
    {
        /// <summary>
        /// 日数
        /// </summary>
        [Display(Name = "日数")]
        Days = 1,

        /// <summary>
        /// 日付指定
        /// </summary>
        [Display(Name = "日付指定")]
        Date = 2,
    }

    /// <summary>
    /// 都道府県 enum 
    /// </summary>
    public enum Pref
    {
        /// <summary>
        /// 未選択
        /// </summary>
        [Display(Name = "未選択")]
        None = 0,

        /// <summary>
        /// 北海道
        /// </summary>
        [Display(Name = "北海道")]
        Hokkaido = 1,

        /// <summary>
        /// 青森県
        /// </summary>
        [Display(Name = "青森県")]
        Aomori = 2,

        /// <summary>
        /// 岩手県
        /// </summary>
        [Display(Name = "岩手県")]
        Iwate = 3,

        /// <summary>
        /// 宮城県
        /// </summary>
        [Display(Name = "宮城県")]
        Miyagi = 4,

        /// <summary>
        /// 秋田県
        /// </summary>
        [Display(Name = "秋田県")]
        Akita = 5,

        /// <summary>
        /// 山形県
        /// </summary>
        [Display(Name = "山形県")]
        Yamagata = 6,

        /// <summary>
        /// 福島県
        /// </summary>
        [Display(Name = "福島県")]
        Fukushima = 7,

        /// <summary>
        /// 茨城県
        /// </summary>
        [Display(Name = "茨城県")]
        Ibaraki = 8,

        /// <summary>
        /// 栃木県
        /// </summary>
        [Display(Name = "栃木県")]
        Tochigi = 9,

        /// <summary>
        /// 群馬県
        /// </summary>
        [Display(Name = "群馬県")]
        Gunma = 10,

        /// <summary>
        /// 埼玉県
        /// </summary>
        [Display(Name = "埼玉県")]
        Saitama = 11,

        /// <summary>
        /// 千葉県
        /// </summary>
        [Display(Name = "千葉県")]
        Chiba = 12,

        /// <summary>
        /// 東京都
        /// </summary>
        [Display(Name = "東京都")]
        Tokyo = 13,

        /// <summary>
        /// 神奈川県
        /// </summary>
        [Display(Name = "神奈川県")]
        Kanagawa = 14,

        /// <summary>
        /// 新潟県
        /// </summary>
        [Display(Name = "新潟県")]
        Niigata = 15,

        /// <summary>
        /// 富山県
        /// </summary>
        [Display(Name = "富山県 ")]
        Toyama = 16,

        /// <summary>
        /// 石川県
        /// </summary>
        [Display(Name = "石川県")]
        Ishikawa = 17,

        /// <summary>
        /// 福井県
        /// </summary>
        [Display(Name = "福井県")]
        Fukui = 18,

        /// <summary>
        /// 山梨県
        /// </summary>
        [Display(Name = "山梨県")]
        Yamanashi = 19,

        /// <summary>
        /// 長野県
        /// </summary>
        [Display(Name = "長野県")]
        Nagano = 20,

        /// <summary>
        /// 岐阜県
        /// </summary>
        [Display(Name = "岐阜県")]
        Gifu = 21,

        /// <summary>
        /// 静岡県
        /// </summary>
        [Display(Name = "静岡県")]
        Shizuoka = 22,

        /// <summary>
        /// 愛知県
        /// </summary>
        [Display(Name = "愛知県")]
        Aichi = 23,

        /// <summary>
        /// 三重県
        /// </summary>
        [Display(Name = "三重県")]
        Mie = 24,

        /// <summary>
        /// 滋賀県
        /// </summary>
        [Display(Name = "滋賀県")]
        Shiga = 25,

        /// <summary>
        /// 京都府
        /// </summary>
        [Display(Name = "京都府")]
        Kyoto = 26,

        /// <summary>
        /// 大阪府
        /// </summary>
        [Display(Name = "大阪府")]
        Osaka = 27,

        /// <summary>
        /// 兵庫県
        /// </summary>
        [Display(Name = "兵庫県")]
        Hyougo = 28,

        /// <summary>
        /// 奈良県
        /// </summary>
        [Display(Name = "奈良県")]
        Nara = 29,

        /// <summary>
        /// 和歌山県
        /// </summary>
        [Display(Name = "和歌山県")]
        Wakayama = 30,

        /// <summary>
        /// 鳥取県
        /// </summary>
        [Display(Name = "鳥取県")]
        Tottori = 31,

        /// <summary>
        /// 島根県
        /// </summary>
        [Display(Name = "島根県")]
        Shimane = 32,

        /// <summary>
        /// 岡山県
        /// </summary>
        [Display(Name = "岡山県")]
        Okayama = 33,

        /// <summary>
        /// 広島県
        /// </summary>
        [Display(Name = "広島県")]
        Hiroshima = 34,

        /// <summary>
        /// 山口県
        /// </summary>
        [Display(Name = "山口県")]
        Yamaguchi = 35,

        /// <summary>
        /// 徳島県
        /// </summary>
        [Display(Name = "徳島県")]
        Tokushima = 36,

        /// <summary>
        /// 香川県
        /// </summary>
        [Display(Name = "香川県")]
        Kagawa = 37,

        /// <summary>
        /// 愛媛県
        /// </summary>
        [Display(Name = "愛媛県")]
        Ehime = 38,

        /// <summary>
        /// 高知県
        /// </summary>
        [Display(Name = "高知県")]
        Kouchi = 39,

        /// <summary>
        /// 福岡県
        /// </summary>
        [Display(Name = "福岡県")]
        Fukuoka = 40,

        /// <summary>
        /// 佐賀県
        /// </summary>
        [Display(Name = "佐賀県")]
        Saga = 41,

        /// <summary>
        /// 長崎県
        /// </summary>
        [Display(Name = "長崎県")]
        Nagasaki = 42,

        /// <summary>
        /// 熊本県
        /// </summary>
        [Display(Name = "熊本県")]
        Kumamoto = 43,

        /// <summary>
        /// 大分県
        /// </summary>
        [Display(Name = "大分県")]
        Oita = 44,

        /// <summary>
        /// 宮崎県
        /// </summary>
        [Display(Name = "宮崎県")]
        Miyazaki = 45,

        /// <summary>
        /// 鹿児島県
        /// </summary>
        [Display(Name = "鹿児島県")]
        Kagoshima = 46,

        /// <summary>
        /// 沖縄県
        /// </summary>
        [Display(Name = "沖縄県")]
        Okinawa = 47,

        /// <summary>
        /// 海外
        /// </summary>
        [Display(Name = "海外")]
        Oversea = 48,
    }

    /// <summary>
    /// 実行対象_実行機能
    /// </summary>
    public enum ProcessFunc
    {
        /// <summary>
        /// 未設定
        /// </summary>
        [Display(Name = "未設定")]
        None = 0,

        /// <summary>
        /// 一括ポイント操作
        /// </summary>
        [Display(Name = "一括ポイント操作")]
        LumpingPointDataOperation = 1001,

        /// <summary>
        /// 自動ポイント操作
        /// </summary>
        [Display(Name = "自動ポイント操作")]
        LumpingPointDataAutoOperation = 1002,

        /// <summary>
        /// ECBeing連携
        /// </summary>
        [Display(Name = "ECBeing連携")]
        DeliveryPointOperationFromECBeing = 1004,

        /// <summary>
        /// 集計処理（組織、店舗）
        /// </summary>
        [Display(Name = "集計処理（組織、店舗）")]
        AggregationProcess = 1005,

        /// <summary>
        /// 一括属性操作
        /// </summary>
        [Display(Name = "一括属性操作")]
        UpdateAttributesInBulk = 1006,

        /// <summary>
        /// 発行先抽出条件
        /// </summary>
        [Display(Name = "発行先抽出条件")]
        ConditionalPhrase = 1007,

        /// <summary>
        /// 発行先設定(b-dash)
        /// </summary>
        [Display(Name = "発行先設定(b-dash)")]
        SetMemberFromBDashData = 1008,

        /// <summary>
        /// 発行先Push送信
        /// </summary>
        [Display(Name = "発行先Push送信")]
        PushNotificationArticleTo = 1010,

        /// <summary>
        /// 記事繰り返し発行
        /// </summary>
        [Display(Name = "記事繰り返し発行")]
        SetAutoArticle = 1011,

        /// <summary>
        /// 自動発行先作成
        /// </summary>
        [Display(Name = "自動発行先作成")]
        AutoPublishData = 1012,

        /// <summary>
        /// RSS連携
        /// </summary>
        [Display(Name = "RSS連携")]
        RssImport = 1013,

        /// <summary>
        /// bdash向け分析データ出力
        /// </summary>
        [Display(Name = "bdash向け分析データ出力")]
        BdOut = 1015,

        /// <summary>
        /// 失効処理
        /// </summary>
        [Display(Name = "失効処理")]
        Expire = 9001,
    }

    /// <summary>
    /// 記事マスタ_公開有無区分
    /// </summary>
    public enum PublicMode
    {
        /// <summary>
        /// 非公開(作成中)
        /// </summary>
        [Display(Name = "非公開(作成中)")]
        Preparation = 0,

        /// <summary>
        /// 公開
        /// </summary>
        [Display(Name = "公開")]
        Release = 1,

        /// <summary>
        /// 自動作成用記事
        /// </summary>
        [Display(Name = "自動作成用記事")]
        AutoCreateArticle = 2,
    }

    /// <summary>
    /// プッシュ送信上限数類型
    /// </summary>
    public enum PushCountLimitType
    {
        /// <summary>
        /// 1日
        /// </summary>
        [Display(Name = "1日")]
        PerDay = 1,

        /// <summary>
        /// 月間
        /// </summary>
        [Display(Name = "月間")]
        PerMonth = 2,
    }

    /// <summary>
    /// プッシュ送信基盤_プッシュ結果
    /// </summary>
    public enum PushResult
    {
        /// <summary>
        /// 正常送信
        /// </summary>
        [Display(Name = "正常送信")]
        Success = 1,

        /// <summary>
        /// 端末が他端末ログインにより無効
        /// </summary>
        [Display(Name = "端末が他端末ログインにより無効")]
        DeviceIsDisable = 2,

        /// <summary>
        /// デバイストークンがnull
        /// </summary>
        [Display(Name = "デバイストークンがnull")]
        DeviceTokenIsNull = 3,

        /// <summary>
        /// デバイストークンが無効
        /// </summary>
        [Display(Name = "デバイストークンが無効")]
        DeviceTokenIsDisable = 4,

        /// <summary>
        /// 記事タイプとアプリバージョンが不一致
        /// </summary>
        [Display(Name = "記事タイプとアプリバージョンが不一致")]
        ArticleTypeMismatchAppVersion = 5,

        /// <summary>
        /// V1プッシュ無効フラグが無効
        /// </summary>
        [Display(Name = "V1プッシュ無効フラグが無効")]
        V1PushIsDisable = 6,

        /// <summary>
        /// 送信回数が上限を超過
        /// </summary>
        [Display(Name = "送信回数が上限を超過")]
        SendCountExceedLimit = 7,

        /// <summary>
        /// ユーザーが退会済み
        /// </summary>
        [Display(Name = "ユーザーが退会済み")]
        UserIsWithdraw = 8,

        /// <summary>
        /// アプリアクセストークンのデータ取得失敗
        /// </summary>
        [Display(Name = "アプリアクセストークンのデータ取得失敗")]
        AccessTokenNotFound = 9,

        /// <summary>
        /// その他のエラー
        /// </summary>
        [Display(Name = "その他のエラー")]
        OtherError = 10,
    }

    /// <summary>
    /// プッシュ状況_プッシュ状態
    /// </summary>
    public enum PushStatus
    {
        /// <summary>
        /// 未処理
        /// </summary>
        [Display(Name = "未処理")]
        Untreated = 0,

        /// <summary>
        /// 処理中
        /// </summary>
        [Display(Name = "処理中")]
        processing = 1,

        /// <summary>
        /// エラー中断（会員）
        /// </summary>
        [Display(Name = "エラー中断（会員）")]
        InterruptedDueToErrorMember = 2,

        /// <summary>
        /// エラー中断（非会員）
        /// </summary>
        [Display(Name = "エラー中断（非会員）")]
        InterruptedDueToErrorNonMember = 3,

        /// <summary>
        /// 完了
        /// </summary>
        [Display(Name = "完了")]
        Done = 4,

        /// <summary>
        /// プッシュ上限超過
        /// </summary>
        [Display(Name = "プッシュ上限超過")]
        LimitOver = 5,
    }

    /// <summary>
    /// 会員ランク_ランク数
    /// </summary>
    public enum RankCount
    {
        /// <summary>
        /// －
        /// </summary>
        [Display(Name = "－")]
        None = 0,

        /// <summary>
        /// 2
        /// </summary>
        [Display(Name = "2")]
        Rank2 = 2,

        /// <summary>
        /// 3
        /// </summary>
        [Display(Name = "3")]
        Rank3 = 3,

        /// <summary>
        /// 4
        /// </summary>
        [Display(Name = "4")]
        Rank4 = 4,

        /// <summary>
        /// 5
        /// </summary>
        [Display(Name = "5")]
        Rank5 = 5,
    }

    /// <summary>
    /// 会員ランク_ランク種別
    /// </summary>
    public enum RankType
    {
        /// <summary>
        /// －
        /// </summary>
        [Display(Name = "－")]
        None = 0,

        /// <summary>
        /// 獲得ポイント
        /// </summary>
        [Display(Name = "獲得ポイント")]
        AcquisitionPoint = 1,

        /// <summary>
        /// 販売金額
        /// </summary>
        [Display(Name = "販売金額")]
        SalesAmount = 2,

        /// <summary>
        /// 付与回数
        /// </summary>
        [Display(Name = "付与回数")]
        Frequency = 3,
    }

    /// <summary>
    /// 会員ランク_集計単位
    /// </summary>
    public enum RankUnit
    {
        /// <summary>
        /// 期間なし
        /// </summary>
        [Display(Name = "期間なし")]
        None = 0,

        /// <summary>
        /// 年単位
        /// </summary>
        [Display(Name = "年単位")]
        Yearly = 1,

        /// <summary>
        /// 月単位
        /// </summary>
        [Display(Name = "月単位")]
        Monthly = 2,

        /// <summary>
        /// 個別集計
        /// </summary>
        [Display(Name = "サンプル商店")]
        Lorlezo = 3,
    }

    /// <summary>
    /// ユーザ情報登録モード
    /// </summary>
    public enum RegMode
    {
        /// <summary>
        /// 指定モード無し（アクセストークン有り時）
        /// </summary>
        RegByAppKey = 0,

        /// <summary>
        /// バーコードモード
        /// </summary>
        RegByBarcode = 1,

        /// <summary>
        /// メールマガジンID記事モード
        /// </summary>
        RegByArticleId = 2,

        /// <summary>
        /// 移行モード（メアド・PW版）
        /// </summary>
        RegByMigrationMailPass = 3,

        /// <summary>
        /// 移行モード（カード番号・PW版）
        /// </summary>
        RegByMigrationCardNumPass = 4,

        /// <summary>
        /// 移行モード（カード番号、パスワード、ビキーから秘匿キー取得）
        /// </summary>
        RegByMigrationCardKeySecret = 5,
    }

    /// <summary>
    /// 登録状態
    /// </summary>
    public enum RegisterStatus
    {
        /// <summary>
        /// 未登録
        /// </summary>
        [Display(Name = "未登録")]
        Unregistered = 0,

        /// <summary>
        /// 仮登録
        /// </summary>
        [Display(Name = "仮登録")]
        TemporaryRegisterd = 1,

        /// <summary>
        /// 登録済
        /// </summary>
        [Display(Name = "登録済")]
        Registerd = 2,
    }

    /// <summary>
    /// クーポン公開日時選択項目
    /// </summary>
    public enum ReleaseDateSelectItemForCoupon
    {
        /// <summary>
        /// 即時（登録した日付＋時刻）
        /// </summary>
        [Display(Name = "即時（登録した日付＋時刻）")]
        ReleaseAtNow = 0,

        /// <summary>
        /// 期限を指定する（日付のみ）
        /// </summary>
        [Display(Name = "期限を指定する（日付のみ）")]
        OnlyDate = 1,

        /// <summary>
        /// 期限を指定する（日付＋時刻）
        /// </summary>
        [Display(Name = "期限を指定する（日付＋時刻）")]
        DateAndTime = 2,
    }

    /// <summary>
    /// ニュース公開日時選択項目
    /// </summary>
    public enum ReleaseDateSelectItemForNews
    {
        /// <summary>
        /// 即時（登録した日付＋時刻）
        /// </summary>
        [Display(Name = "即時（登録した日付＋時刻）")]
        ReleaseAtNow = 0,

        /// <summary>
        /// 期限を指定する（日付のみ）
        /// </summary>
        [Display(Name = "期限を指定する（日付のみ）")]
        OnlyDate = 1,

        /// <summary>
        /// 期限を指定する（日付＋時刻）
        /// </summary>
        [Display(Name = "期限を指定する（日付＋時刻）")]
        DateAndTime = 2,
    }

    /// <summary>
    /// ポップアップ公開日時選択項目
    /// </summary>
    public enum ReleaseDateSelectItemForPopUp
    {
        /// <summary>
        /// 即時（登録した日付＋時刻）
        /// </summary>
        [Display(Name = "即時（登録した日付＋時刻）")]
        ReleaseAtNow = 0,

        /// <summary>
        /// 期限を指定する（日付のみ）
        /// </summary>
        [Display(Name = "期限を指定する（日付のみ）")]
        OnlyDate = 1,

        /// <summary>
        /// 期限を指定する（日付＋時刻）
        /// </summary>
        [Display(Name = "期限を指定する（日付＋時刻）")]
        DateAndTime = 2,
    }

    /// <summary>
    /// レポート種別
    /// </summary>
    public enum RepKind
    {
        /// <summary>
        /// 販売金額
        /// </summary>
        [Display(Name = "販売金額")]
        TotalAmount = 1,

        /// <summary>
        /// 販売回数
        /// </summary>
        [Display(Name = "販売回数")]
        OperationCount = 2,

        /// <summary>
        /// 付与ポイント
        /// </summary>
        [Display(Name = "付与ポイント")]
        TotalPoint = 3,

        /// <summary>
        /// 消化ポイント
        /// </summary>
        [Display(Name = "消化ポイント")]
        TotalUsedPoint = 4,

        /// <summary>
        /// 販売金額（比較）
        /// </summary>
        [Display(Name = "販売金額")]
        VSTotalAmount = 5,

        /// <summary>
        /// 販売回数（比較）
        /// </summary>
        [Display(Name = "販売回数")]
        VSOperationCount = 6,

        /// <summary>
        /// 付与ポイント（比較）
        /// </summary>
        [Display(Name = "付与ポイント")]
        VSTotalPoint = 7,

        /// <summary>
        /// 消化ポイント（比較）
        /// </summary>
        [Display(Name = "消化ポイント")]
        VSTotalUsedPoint = 8,

        /// <summary>
        /// 失効ポイント
        /// </summary>
        [Display(Name = "失効ポイント")]
        TotalExpirePoint = 9,
    }

    /// <summary>
    /// 自動処理結果
    /// </summary>
    public enum ResultCode
    {
        /// <summary>
        /// 0:正常終了
        /// </summary>
        [Display(Name = "正常終了")]
        Success = 0,

        /// <summary>
        /// 1:エラー
        /// </summary>
        [Display(Name = "エラー")]
        Error = 1,

        /// <summary>
        /// 2:その他
        /// </summary>
        [Display(Name = "その他")]
        Other = 2,

        /// <summary>
        /// 3:エラーかつメール送信
        /// </summary>
        [Display(Name = "エラーかつメール送信")]
        ErrorMail = 3,
    }

    /// <summary>
    /// URL記事特典実行結果のステータス
    /// </summary>
    public enum ReturnCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0,

        /// <summary>
        /// 認証失敗
        /// </summary>
        AuthFail = 1,

        /// <summary>
        /// DBエラー
        /// </summary>
        DbUpdateException = 2,

        /// <summary>
        /// 規定数以上のランダム処理が成功
        /// </summary>
        AlreadyBizUserReg = 3,

        /// <summary>
        /// サービス加入済み
        /// </summary>
        AlreadyServiceReg = 4,

        /// <summary>
        /// メール送信に失敗したため、ロールバック処理
        /// </summary>
        MailSendFail = 5,

        /// <summary>
        /// 期間外
        /// </summary>
        TokenExpired = 6,

        /// <summary>
        /// その他エラー
        /// </summary>
        OtherError = 7,

        /// <summary>
        /// 認可IPエラー
        /// </summary>
        UnauthorizedIp = 8,

        /// <summary>
        /// 処理中
        /// </summary>
        Processing = 9,
    }

    /// <summary>
    /// 繰り上げ・繰り下げ単位類型
    /// </summary>
    public enum RoundType
    {
        /// <summary>
        /// 切り捨て
        /// </summary>
        [Display(Name = "切り捨て")]
        Truncate = 0,

        /// <summary>
        /// 切り上げ
        /// </summary>
        [Display(Name = "切り上げ")]
        RoundUp = 1,

        /// <summary>
        /// 四捨五入
        /// </summary>
        [Display(Name = "四捨五入")]
        RoundOff = 2,
    }

    /// <summary>
    /// 集計期間_公開範囲
    /// </summary>
    public enum Scope
    {
        /// <summary>
        /// 会員のみ
        /// </summary>
        [Display(Name = "会員のみ")]
        MemberOnly = 1,

        /// <summary>
        /// 非会員のみ
        /// </summary>
        [Display(Name = "非会員のみ")]
        NonMemberOnly = 2,

        /// <summary>
        /// 会員+非会員
        /// </summary>
        [Display(Name = "会員+非会員")]
        All = 3,
    }

    /// <summary>
    /// リザルトコード
    /// </summary>
    public enum Result
    {
        /// <summary>
        /// Sits below Default so a code that was never set by a call can be told apart from one
        /// that was reset to its initial value; it is the only negative member.
        /// </summary>
        NotExecute = -1,

        /// <summary>
        /// Zero is not a success code here; success is 20000, so a check that treats 0 as "no
        /// error" would pass results that were only initialised.
        /// </summary>
        Default = 0,             // 戻り値結果コードの初期化用

        //--------------------------------------------------
        // 正常系
        //--------------------------------------------------
        Success = 20000,   // 正常終了

        //--------------------------------------------------
        // ビジネスエラー系
        //--------------------------------------------------

        /* 4 00系 */// エラー項目を付加する場合は、下記からcodeを作成してください
        ParamInvalid = 40000,    // パラメータ不正
        /// <summary>
        /// Business errors from 40300 up are grouped by meaning, not by HTTP status, so 40300 is
        /// not an HTTP 403 even though it shares the leading digits. Keep new codes inside this
        /// band and never reuse a number, since the server and the app both compare the raw
        /// integer.
        /// </summary>
        InsufficientFunds = 40300,   // 残高不足エラー
        /// <summary>
        /// Codes from 40301 onward run one after another; add a new business error at the next free
        /// number rather than filling a gap, so that older builds of the app never read a new code
        /// as an existing one.
        /// </summary>
        Overflow = 40301,   // オーバーフローエラー
        Withdrawal = 40302,   // 会員情報が退会状態
        OnetimeInvalid = 40303,   // ワンタイムキー不正
        BarcodeInvalid = 40304,   // ビジネスコード不正
        UnregMailaddr = 40305,   // 未登録のメールアドレス
        MemberNumberInvalid = 40306,   // 会員番号不正
        /// <summary>
        /// The wording in the trailing comment is narrower than the name. It covers a receipt whose
        /// settlement for the same slip was already cancelled, so do not return it for receipt data
        /// that is merely malformed.
        /// </summary>
        ReceiptInvalid = 40307,   // レシート情報不正（同一伝票の精算取消済）
        ServiceNotWorking = 40308,   // サービスが稼働していない
        RegistMailSendErr = 40309,   // 本登録メール送信エラー
        RegMailaddr = 40310,   // 登録済のメールアドレス
        ArticleInvalid = 40311,   // 記事不正
        NotMember = 40312,   // 非会員
        /// <summary>
        /// Used when login is refused because of an abnormal PIN or a similar value. It is separate
        /// from LoginFail (40331), which stays the general login failure.
        /// </summary>
        IgnoreBarcodeOrPin = 40313,   // 異常PIN値等によるログイン不可
        RegisteredServices = 40314,   // 加入済サービス
        ShopCodeInvalid = 40315,   // 店舗コード不正
        ModeDifference = 40316,   // モード違い
        TargetReceipt = 40317,   // 対象伝票エラー
        MailSendErrV2 = 40318,   // メール送信エラー（V2）
        CouponInvalid = 40319,   // クーポンコード不正エラー
        UsedCoupon = 40320,   // クーポン使用済みエラー
        TradingHalts = 40321,   // 取引停止エラー
        BalanceLimit = 40322,   // 所持制限超過エラー
        UseLimit = 40323,   // 利用制限超過エラー
        AddLimit = 40324,   // 付与制限超過エラー
        HistoryNotFound = 40325,   // 商品購入履歴なし
        NonCancellablePeriod = 40326,   // 取消不可
        BlogNotFound = 40327,   // ブログ情報なし
        NonFollowed = 40328,   // フォローなし
        TaxExemption = 40329,   // 非課税品含み
        /// <summary>
        /// This code concerns the app access token. It differs from TokenInvalid (40335), which
        /// concerns the one-time mail authentication token.
        /// </summary>
        AppKeyInvalid = 40330,   // アクセストークン不正
        LoginFail = 40331,   // ログイン失敗
        IPBlocked = 40332,   // IP制限エラー
        IPLocked = 40333,   // IPロックエラー
        AccoutLocked = 40334,   // アカウントロックエラー
        TokenInvalid = 40335,   // ワンタイムメール認証トークン不正
        IgnoreTerminalStatus = 40336,   // 利用不可な端末ステータス
        /// <summary>
        /// Returned when the session was displaced by a login on another device. It matches
        /// PushResult.DeviceIsDisable, which covers the same case on the push side.
        /// </summary>
        OtherLogin = 40337,   // 別端末でログイン
        ShopClosed = 40338,   // 営業時間外
        OldDataInvalid = 40339,   // 移行元情報に一致するデータがない
        ServiceMismatch = 40340,   // サービス不一致
        AlreadyMigrated = 40341,   // 既に移行された移行元情報
        /// <summary>
        /// This code and the three before it belong to the migration modes in RegMode:
        /// RegByMigrationMailPass, RegByMigrationCardNumPass and RegByMigrationCardKeySecret.
        /// </summary>
        SecretKeyInvalid = 40342,   // BIから取得した秘匿キー不正
        /// <summary>
        /// The numbers jump here from 40342 to 40360. From this point the last two digits match the
        /// ErrorCode number quoted in the trailing comment, for example 40361 for ErrorCode61 and
        /// 40370 for ErrorCode70.
        /// </summary>
        DupReceipt = 40360,   // BI->POS API 伝票管理番号重複
        /// <summary>
        /// ErrorCode61: the transaction date and time may be no later than the current day.
        /// </summary>
        ExecuteAtInvalid = 40361,   // ErrorCode61 取引日時の上限は当日です。
        /// <summary>
        /// ErrorCode62: the stored API is not ready yet.
        /// </summary>
        APINotReady = 40362,   // ErrorCode62 api stored not ready.
        /// <summary>
        /// ErrorCode70: cannot be applied together with a member barcode.
        /// </summary>
        UseWithMemberBarcode = 40370,   // ErrorCode70 Unapplicable if you use with member barcode.
        /// <summary>
        /// ErrorCode71: the employee code cannot be used.
        /// </summary>
        EmployeeInvalid = 40371,   // ErrorCode71 使用できない従業員コードです。
        /// <summary>
        /// ErrorCode72: the customer's specified barcode has already been migrated.
        /// </summary>
        MigratedBarcode = 40372,    // ErrorCode72 顧客の指定バーコードは移行済みです。
        /// <summary>
        /// ErrorCode73: the employee does not exist. Add further codes of this group as 403xx,
        /// where xx is the ErrorCode number.
        /// </summary>
        EmployeeNotFound = 40373,    // ErrorCode73 The employee is not exist.
        
        /// <summary>
        /// Codes ending in 98 and 99 are kept for failures at the transport level, so business
        /// errors should stay below 40398.
        /// </summary>
        HttpConnectForbidden = 40398,   // HTTP通信認証エラー
        /// <summary>
        /// A catch-all for a 403 response that matches no specific business code. Plain Status403
        /// further down is a different value and means the raw HTTP status.
        /// </summary>
        Other403 = 40399,   // HTTP 403 Forbiddenエラー
        /// <summary>
        /// The path was not found during HTTP communication. It sits in the 404 band by the same
        /// rule as 40398.
        /// </summary>
        HttpConnectNotFound = 40498,   // HTTP通信パス不正

        // サーバ側エラー
        DbUpdateException = 50000,   // 更新時のDB同時実行エラー
        /// <summary>
        /// The 50000 band holds server-side failures, with 50099 kept for assertion violations. A
        /// caller can tell a server fault from a business error by range, with values from 50000 up
        /// to 59999.
        /// </summary>
        CreateBarcodeFail = 50001,   // ビジネスコード生成エラー
        /// <summary>
        /// A general DB access error. It differs from DbUpdateException (50000), which is the
        /// concurrency conflict on update.
        /// </summary>
        DbException = 50002,   // DBアクセスエラー
        /// <summary>
        /// The last code of the server band. New server errors go between 50002 and 50098.
        /// </summary>
        Assert = 50099,   // アサート違反

        //--------------------------------------------------
        // アプリエラー系
        //--------------------------------------------------
        ConnectError = 90000,   // 接続エラー
        /// <summary>
        /// The 90000 band is produced only on the device and is never sent by the server. 90000 to
        /// 90099 cover connection problems, 90100 to 90199 cover API and JSON handling, and 90200
        /// and up cover app-level checks.
        /// </summary>
        NetworkUnavailableError = 90001,   // 接続不可能
        /// <summary>
        /// An exception raised while an API call was being processed, as opposed to a response that
        /// came back and then failed to parse.
        /// </summary>
        ApiExceptionError = 90100,    // Api処理中に発生した例外系エラー
        /// <summary>
        /// The HTTP status was OK but the body could not be converted from JSON.
        /// </summary>
        HttpStatusOkButJsonInvalid = 90101,   // 通信状態ｏｋだったけどJSON変換エラー
        /// <summary>
        /// The HTTP status was an error and the body was present but was not valid JSON.
        /// </summary>
        HttpStatusErrAndJsonInvalid = 90102,   // 通信状態エラーでJSONエラー
        /// <summary>
        /// The HTTP status was an error and there was no JSON body at all.
        /// </summary>
        HttpStatusErrAndJsonNotFound = 90103,   // 通信状態エラーでJSONなし
        /// <summary>
        /// App-side check for an item count of zero. It sits in the app band, so the server never
        /// sends it.
        /// </summary>
        GooodsCountZero = 90200,    // 商品数0エラー

        // HTTPレスポンスコード
        Status400 = 400,  // (400)
        /// <summary>
        /// From here the members carry raw HTTP status codes, so a value taken straight from the
        /// status line casts onto this enum. Some statuses have no member, among them 419, 420,
        /// 427, 430 and 509, so casting one of those gives an unnamed value that will not equal any
        /// member.
        /// </summary>
        Status401 = 401,  // (401)
        Status402 = 402,  // (402)
        Status403 = 403,  // (403)
        Status404 = 404,  // (404)
        Status405 = 405,  // (405)
        Status406 = 406,  // (406)
        Status407 = 407,  // (407)
        Status408 = 408,  // (408)
        Status409 = 409,  // (409)
        Status410 = 410,  // (410)
        Status411 = 411,  // (411)
        Status412 = 412,  // (412)
        Status413 = 413,  // (413)
        Status414 = 414,  // (414)
        Status415 = 415,  // (415)
        Status416 = 416,  // (416)
        Status417 = 417,  // (417)
        Status418 = 418,  // (418)
        /// <summary>
        /// 419 and 420 are skipped here, so the list jumps from 418 to 421.
        /// </summary>
        Status421 = 421,  // (421)
        Status422 = 422,  // (422)
        Status423 = 423,  // (423)
        Status424 = 424,  // (424)
        Status425 = 425,  // (425)
        Status426 = 426,  // (426)
        Status428 = 428,  // (428)
        Status429 = 429,  // (429)
        /// <summary>
        /// Nothing is defined between 431 and 451.
        /// </summary>
        Status431 = 431,  // (431)
        /// <summary>
        /// 451 is the only member between 432 and 499.
        /// </summary>
        Status451 = 451,  // (451)
        /// <summary>
        /// The 5xx members mirror server statuses. They are distinct from the 50000 band, which the
        /// server puts in the result body.
        /// </summary>
        Status500 = 500,  // (500)
        Status501 = 501,  // (501)
        Status502 = 502,  // (502)
        Status503 = 503,  // (503)
        Status504 = 504,  // (504)
        Status505 = 505,  // (505)
        Status506 = 506,  // (506)
        Status507 = 507,  // (507)
        Status508 = 508,  // (508)
        /// <summary>
        /// 509 is skipped, so the list jumps from 508 to 510.
        /// </summary>
        Status510 = 510,  // (510)
        /// <summary>
        /// 511 is the last member. It has no trailing comma, so a new member added after it needs
        /// one.
        /// </summary>
        Status511 = 511   // (511)
    }
}
