/*
 * Developer settings page. Most numbered commands rewrite one piece of state held by DataManager
 * and save it, so popups, coupon usage, login linkage and the balance check date can be set by
 * hand to check each screen. Commands 007 to 009 call PlatformService debug hooks instead. LogText
 * shows the debug log.
 */
using System;
using MideVo.Models;
using MideVo.Utilities;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace MideVo.ViewModels
{
    /// <summary>
    /// 開発用の設定画面。保存済みの状態を書き換えて、各画面の確認に使う。
    /// </summary>
    public class DevSettingsPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Bound by the page and not reassigned after construction; only its change notification is
        /// raised by the V1 commands.
        /// </summary>
        private IV1UserInfoService _v1UserInfoService;
        public IV1UserInfoService V1UserInfoService
        {
            get { return _v1UserInfoService; }
            set { SetProperty(ref _v1UserInfoService, value); }
        }

        private string _cardKey = "";
        public string CardKey
        {
            get { return _cardKey; }
            set { SetProperty(ref _cardKey, value); }
        }

        private string _cardSecret = "";
        public string CardSecret
        {
            get { return _cardSecret; }
            set { SetProperty(ref _cardSecret, value); }
        }

        private string _logText = "";
        public string LogText
        {
            get { return _logText; }
            set { SetProperty(ref _logText, value); }
        }

        public DelegateCommand Command000 { get; private set; }
        public DelegateCommand Command001 { get; private set; }
        public DelegateCommand Command002 { get; private set; }
        public DelegateCommand Command003 { get; private set; }
        public DelegateCommand Command004 { get; private set; }
        public DelegateCommand Command005 { get; private set; }
        public DelegateCommand Command006 { get; private set; }
        public DelegateCommand Command007 { get; private set; }
        public DelegateCommand Command008 { get; private set; }
        public DelegateCommand Command009 { get; private set; }
        public DelegateCommand Command010 { get; private set; }
        public DelegateCommand Command011 { get; private set; }
        public DelegateCommand Command012 { get; private set; }

        public DevSettingsPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics,
                                  IV1UserInfoService v1UserInfoService)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            this.Title = "開発者設定";
            this.V1UserInfoService = v1UserInfoService;
            // The log is read here and again only after Command012 clears it, so new entries do
            // not appear while the page stays open.
            LogText = Util.LoadDebugLog();

            //--- 判定期間警告ポップアップ：前回判定日を 1970-01-01 12:00 (UTC) に戻す
            Command000 = new DelegateCommand(async () =>
            {
                DataManager.BalanceInfo.LatestDiscExprireCheckDate = new DateTime(1970, 1, 1, 12, 0, 0);
                // Like the other data commands here, it saves through DataManager.SaveAsync right
                // after changing the value.
                await DataManager.SaveAsync();
            });
            //--- ポップアップ：表示した日時を前日に、表示済み回数を 0 / Max に
            Command001 = new DelegateCommand(async () =>
            {
                foreach (var popup in DataManager.Popups.Data)
                {
                    // Each press moves every LastReadDate back one more day, so pressing twice
                    // shifts it by two days.
                    popup.LastReadDate = popup.LastReadDate.AddDays(-1);
                }
                await DataManager.SaveAsync();
            });
            Command002 = new DelegateCommand(async () =>
            {
                foreach (var popup in DataManager.Popups.Data)
                {
                    // Command002 resets each count to 0, and Command003 below sets it to that
                    // popup's own PopupCount, the two ends of the range.
                    popup.ReadCount = 0;
                }
                await DataManager.SaveAsync();
            });
            Command003 = new DelegateCommand(async () =>
            {
                foreach (var popup in DataManager.Popups.Data)
                {
                    popup.ReadCount = popup.PopupCount;
                }
                await DataManager.SaveAsync();
            });
            //--- 最後に表示したクーポン一覧：受付日時、使用済み関連フラグのクリア
            Command004 = new DelegateCommand(async () =>
            {
                // Touches only CurrentCouponList, the list last shown, not any other stored
                // articles.
                foreach (var article in DataManager.CurrentCouponList)
                {
                    article.AcceptTime = null;
                }
                await DataManager.SaveAsync();
            });
            Command005 = new DelegateCommand(async () =>
            {
                foreach (var article in DataManager.CurrentCouponList)
                {
                    // Clears both used flags and the acceptance flag together, so the coupon can
                    // show as unused again.
                    article.IsCouponAlreadyUsed = false;
                    article.IsCouponAlreadyUsed2 = false;
                    article.IsAcceptUseCoupon = false;
                }
                await DataManager.SaveAsync();
            });
            //--- アプリ内データの全クリ
            Command006 = new DelegateCommand(async () =>
            {
                // Clears everything DataManager holds, then saves that empty state.
                DataManager.Clear();
                await DataManager.SaveAsync();
            });
            //--- V1ログイン状態
            // 情報欄の V1 の値を読み直す
            Command007 = new DelegateCommand(() => { PlatformService.DebugForSettingV1Login1(CardKeyNumber(), CardSecret); RaisePropertyChanged(nameof(V1UserInfoService)); });
            // Like Command007, this passes the numeric card key and CardSecret; Command009 below
            // takes no input. After each hook, the change notification makes the page read
            // V1UserInfoService again.
            Command008 = new DelegateCommand(() => { PlatformService.DebugForSettingV1Login2(CardKeyNumber(), CardSecret); RaisePropertyChanged(nameof(V1UserInfoService)); });
            Command009 = new DelegateCommand(() => { PlatformService.DebugForSettingV1Login3(); RaisePropertyChanged(nameof(V1UserInfoService)); });
            //--- ログイン情報の連携済みフラグ
            Command010 = new DelegateCommand(async () =>
            {
                // Command010 clears and Command011 sets the flag for member checks linked from
                // another app.
                DataManager.IsTrideMemberCheckFromOtherApp = false;
                await DataManager.SaveAsync();
            });
            Command011 = new DelegateCommand(async () =>
            {
                DataManager.IsTrideMemberCheckFromOtherApp = true;
                await DataManager.SaveAsync();
            });
            //--- デバッグログのクリア
            Command012 = new DelegateCommand(async () =>
            {
                // Writes an empty log with true as the second argument, then reloads LogText from
                // storage so the view shows the result.
                await Util.SaveDebugLog("", true);
                LogText = Util.LoadDebugLog();
            });
        }

        /// <summary>
        /// 数値でないカードキーは 0
        /// </summary>
        private int CardKeyNumber()
        {
            // TryParse leaves 0 on failure. For example, "123" gives 123, while "12a", an empty
            // key or a number beyond the int range gives 0.
            int.TryParse(CardKey, out int cardKey);
            return cardKey;
        }
    }
}
