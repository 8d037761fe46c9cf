/*
 * Shows the member answers entered on the previous page and saves them to the server. The
 * constructor reads DataManager.TemporaryService.Member.Schemas, takes the gender and birth-month
 * answers by FieldTarget index, and picks the button label from the register status.
 * CSaveServiceMember converts those schemas back into the member, then adds or edits it based on
 * the same status. It reloads the services so the selected service carries its member number,
 * saves the data manager and closes the modal. The temporary service must therefore be filled
 * before this view model is built.
 */
using System.Collections.Generic;
using MideVo.Models;
using MideVo.Utilities;
using FenmeTra;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace MideVo.ViewModels
{
    // <summary>
    // 基本情報変更の確認ページの ViewModel です。
    // </summary>
    public class LorlezoMemberEditConfirmPageViewModel : ViewModelBase
    {
        // <summary>
        // 入力ページで入力したアンケートリストです。
        // </summary>
        private List<CSchema> _schemas = new List<CSchema>();
        /// <summary>
        /// Holds the same list instance as the member in DataManager.TemporaryService, so the view
        /// and the save step work on one set of answers.
        /// </summary>
        public List<CSchema> Schemas
        {
            get { return _schemas; }
            set { SetProperty(ref _schemas, value); }
        }

        private string _sexOnDisplay = "";
        public string SexOnDisplay
        {
            get { return _sexOnDisplay; }
            set { SetProperty(ref _sexOnDisplay, value); }
        }

        private string _birthMonthOnDisplay = "";
        public string BirthMonthOnDisplay
        {
            get { return _birthMonthOnDisplay; }
            set { SetProperty(ref _birthMonthOnDisplay, value); }
        }

        private string _buttonTitle = "";
        public string ButtonTitle
        {
            get { return _buttonTitle; }
            set { SetProperty(ref _buttonTitle, value); }
        }

        public DelegateCommand CommandSaveServiceMember { get; private set; }

        // <summary>
        // コンストラクタです。入力ページが DataManager.TemporaryService.Member に残した内容を表示します。
        // </summary>
        public LorlezoMemberEditConfirmPageViewModel(INavigationService navigationService
                              , IPageDialogService pageDialogService
                              , IPlatformService platformService
                              , IDataManager dataManager
                              , IGoogleAnalytics googleAnalytics
        ) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            this.Title = "確認";

            Schemas = DataManager.TemporaryService.Member.Schemas;
            // Schemas are indexed by the FieldTarget enum value, so the list must hold entries at
            // the Gender and BirthMonth positions; gender shows the combined answers text, birth
            // month only its first answer text.
            SexOnDisplay = Schemas[(int)FieldTarget.Gender].AnswersText;
            BirthMonthOnDisplay = Schemas[(int)FieldTarget.BirthMonth].AnswerText0;

            // 新規登録か情報変更か
            if (DataManager.TemporaryService.RegisterStatus == RegisterStatus.Unregistered)
            {
                // Only the Unregistered status gets the register label; every other status is
                // treated as an edit, matching the branch taken when saving.
                ButtonTitle = "登録する";
            }
            else
            {
                ButtonTitle = "変更する";
            }

            // Built after the labels are set; the save reads the register status again rather than
            // the label.
            this.CommandSaveServiceMember = new DelegateCommand(CSaveServiceMember);

            // トラッキング送信
            this.TrackingManager.SendTrackingInfo(new TrackingInfo(null, TrackingManager.OtherMember502, TrackingEventAction.NotEvent));
        }

        // <summary>
        // 会員情報を登録(POST)または変更(PUT)して、メイン画面に戻ります。
        // </summary>
        private async void CSaveServiceMember()
        {
            // The indicator stays on through all network awaits; each outcome branch turns it off
            // before any further UI is shown.
            IsActivityIndicator = true;

            var member = DataManager.TemporaryService.Member;
            // Copies the service id from the temporary service so the member carries it when added
            // or edited.
            member.ServiceId = DataManager.TemporaryService.ServiceId;
            // Must run before the add or edit call so the answers entered on the form reach the
            // member's own fields.
            member.ConvertFromSchemasToMember();

            Result result;
            TrackingEventAction eventAction;
            // Same status test as the constructor: Unregistered posts a new member with the
            // MemberAdd tracking action, anything else edits with MemberEdit.
            if (DataManager.TemporaryService.RegisterStatus == RegisterStatus.Unregistered)
            {
                result = await member.AddMemberAsync();
                eventAction = TrackingEventAction.MemberAdd;
            }
            else
            {
                result = await member.EditMemberAsync();
                eventAction = TrackingEventAction.MemberEdit;
            }

            if (result == Result.Success)
            {
                // Success is tracked under the same screen name as the page view, with the add or
                // edit action chosen above.
                this.TrackingManager.SendTrackingInfo(new TrackingInfo(null, TrackingManager.OtherMember502, eventAction));

                // 会員番号を持ったサービスを取り直す
                if (await DataManager.GetServices() == Result.Success)
                {
                    // The selected service is switched to the one just registered before it is
                    // refreshed, so UpdateSelectedService and the member-number lookup act on it.
                    DataManager.SelectedServiceId = DataManager.TemporaryService.ServiceId;
                    await DataManager.UpdateSelectedService();
                    // 専用アプリの GetServices は直前に取ったサービスを取り直さないので、会員番号は時刻を見ずに取る
                    await DataManager.SelectedService.GetServiceWithServiceId(DataManager.SelectedServiceId, false);
                }
                // Runs even if GetServices failed, in which case it checks whatever
                // SelectedService already held; the login flags change only when a member number
                // is present.
                if (!string.IsNullOrEmpty(DataManager.SelectedService.MemberNumber))
                {
                    DataManager.IsNotLogin = false;
                    DataManager.IsV1Login = false;
                    DataManager.IsSpecialLogin = true;
                }
                // Saved whether or not the login flags changed.
                await DataManager.SaveAsync();

                IsActivityIndicator = false;

                // 一覧ページに戻る
                MessagingCenter.Send<string>("", "RefreshMainPage");
                if (CommandCloseModal.CanExecute())
                {
                    // Closes the modal only when the base close command allows it; the main page
                    // has already been told to refresh.
                    CommandCloseModal.Execute();
                }
            }
            else
            {
                // On failure the member keeps its converted fields and the page stays open, so the
                // user can tap the button again.
                IsActivityIndicator = false;
                await DidGetApiErrorReslutAsync(result, true);
            }
        }
    }
}
