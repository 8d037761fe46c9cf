/*
 * Shows the web page at DataManager.AppConfig.WebURL0 and, from the nextPage parameter, turns on
 * one of three action buttons. The third flow uses CommandV1Authenticate, which posts the card key
 * and secret held by V1UserInfoService to the V1 authentication call as an app member. On success,
 * the returned profile is copied into a new CMember stored in DataManager.LorlezoV1Member, and the
 * member edit page opens. An already-migrated result is handed to
 * V1AuthenticateAlreadyMigratedAsync; other errors show an alert.
 */
using MideVo.Utilities;
using FenmeTra;
using Prism.Commands;
using Prism.Common;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using MideVo.Models;

namespace MideVo.ViewModels
{
	public class LorlezoTermsPageViewModel : ViewModelBase
	{
		#region public
		/// <summary>
		/// Supplied through the constructor. Its CardKey and CardSecret are read only when
		/// authentication runs.
		/// </summary>
		private IV1UserInfoService _v1UserInfoService;
		public DelegateCommand CommandV1Authenticate { get; private set; }
		public IV1UserInfoService V1UserInfoService
		{
			get => _v1UserInfoService;
			set => SetProperty(ref _v1UserInfoService, value);
		}

		private string _uri;
		public string Uri
		{
			get => _uri;
			set => SetProperty(ref _uri, value);
		}

		// <From LorlezoNewRegisterPageViewModel>
		private bool _isVisibleButton0 = false;
		// <From LorlezoChangeoverSelectViewModel>
		private bool _isVisibleButton1 = false;
		// <From LorlezoV1LoginUserViewModel>
		private bool _isVisibleButton2 = false;

		/// <summary>
		/// Each button flag is only ever set to true here, by OnNavigatedTo, according to nextPage.
		/// </summary>
		public bool IsVisibleButton0
		{
			get => _isVisibleButton0;
			set => SetProperty(ref _isVisibleButton0, value);
		}

		public bool IsVisibleButton1
		{
			get => _isVisibleButton1;
			set => SetProperty(ref _isVisibleButton1, value);
		}

		public bool IsVisibleButton2
		{
			get => _isVisibleButton2;
			set => SetProperty(ref _isVisibleButton2, value);
		}


		#endregion

		#region public
		/// <summary>
		/// The command wraps the async authentication so the page can bind it like any other
		/// command.
		/// </summary>
		public LorlezoTermsPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics, IV1UserInfoService v1UserInfoService) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
		{
			DataManager.forDebug("ViewMode [LorlezoTermsPageViewModel] コンストラクタ");

			V1UserInfoService = v1UserInfoService;

			Title = "会員規約";

			CommandV1Authenticate = new DelegateCommand(async () => await CV1AuthenticateAsync());

			var trackingInfo = new TrackingInfo(null, TrackingManager.OtherTerm);
			TrackingManager.SendTrackingInfo(trackingInfo);
		}
		public override void OnNavigatedFrom(INavigationParameters parameters)
		{
			DataManager.forDebug("ViewMode [LorlezoTermsPageViewModel] OnNavigatedFrom");
		}

		/// <summary>
		/// Any nextPage value clears LorlezoV1Member, even one that is not recognised, so old-app
		/// member data never carries over from an earlier flow.
		/// </summary>
		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			DataManager.forDebug("ViewMode [LorlezoTermsPageViewModel] OnNavigatingTo");

			// The address is reassigned on every arrival, not only the first.
			Uri = DataManager.AppConfig.WebURL0;

			// Nev Member Register / Member Edit  / V1 Login User による機能変更
			if (parameters.ContainsKey("nextPage"))
			{
				// The cast expects a string value under "nextPage".
				string nextPage = (string)parameters["nextPage"];

				if (nextPage == "lorlezoNewRegisterPage")
				{
					IsVisibleButton0 = true;
				}
				else if (nextPage == "lorlezoChangeoverSelectPage")
				{
					IsVisibleButton1 = true;
				}
				else if (nextPage == "lorlezoV1LoginUser")
				{
					IsVisibleButton2 = true;
				}
				DataManager.LorlezoV1Member = null;
			}
		}

        private async Task CV1AuthenticateAsync()
        {
            IsActivityIndicator = true;

            // CardKey is converted to text. That text is both sent and later stored in Option1.
            String cardKey = V1UserInfoService.CardKey.ToString();
            String cardSecret = V1UserInfoService.CardSecret;

            // V1認証
            var client = new CfHttpClientOkV1Auth { Parameter = { OkV1MemberType = OkV1MemberType.AppMember, CardNumber = null, MailAddress = null, Password = null, CardKey = cardKey, CardSecret = cardSecret } };
            // The response is either ErrResponce or COkV1AuthPostRes, told apart below by the
            // runtime type name.
            var resData = await client.Post().ConfigureAwait(false);

            IsActivityIndicator = false;

            if (resData.GetType().Name == "ErrResponce")
            {
                var data = (ErrResponce)resData;
                string message = "";
                if (data.result == Result.AlreadyMigrated)
                {
                    // Already-migrated accounts go to a separate handler with the same key and
                    // secret. The return skips the alert below.
                    await V1AuthenticateAlreadyMigratedAsync(cardKey, cardSecret);
                    IsActivityIndicator = false;
                    return;
                }
                else if (data.result == Result.LoginFail)
                {
                    // A login failure gets its own message builder; every other error uses the
                    // generic one for its Result.
                    message = Message.MessageWithLoginFail(2);
                }
                else
                {
                    message = Message.MessageWithResult(data.result);
                }
                Device.BeginInvokeOnMainThread(async () => await DisplayAlertAsync("", message, "OK"));
            }
            else
            {
                var data = (COkV1AuthPostRes)resData;

                var member = new CMember();
                member.LastName = data.LastName;
                member.FirstName = data.FirstName;
                member.LastKana = data.LastKana;
                member.FirstKana = data.FirstKana;
                member.Gender = data.Gender;
                member.BirthYear = data.BirthYear;
                member.BirthMonth = data.BirthMonth;
                member.BirthDay = data.BirthDay;
                member.Tel = data.Tel;
                member.ZipCode = data.ZipCode;
                member.Pref = data.Pref;
                member.Addr1 = data.Addr1;
                member.Addr2 = data.Addr2;
                member.Addr3 = data.Addr3;
                member.MailAddress = data.MailAddress;
                // The member is marked as registered by card key and secret migration. The key and
                // secret travel with it in Option1 and Option2.
                member.RegMode = RegMode.RegByMigrationCardKeySecret;
                member.Option1 = cardKey;
                member.Option2 = cardSecret;

                DataManager.LorlezoV1Member = member;

                // Navigation is posted to the main thread.
                Device.BeginInvokeOnMainThread(() => CommandMoveToLorlezoMemberEditPage.Execute());
            }
            IsActivityIndicator = false;

        }
		#endregion
	}
}
