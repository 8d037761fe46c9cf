/*
 * Holds the app user's credentials and wraps the user, app and V1 access-token endpoints. Each
 * async method creates its own HTTP client, awaits it without returning to the captured context,
 * and returns the error result when the response type is named ErrResponce. Otherwise registration
 * and both kinds of authentication copy the response into the properties. They then end in
 * UpdateAccessToken, so the property and IPlatformService hold the same token. Edit and delete
 * change no properties.
 */
using MideVo.Utilities;
using FenmeTra;
using Newtonsoft.Json;
using Prism.Mvvm;
using System.Threading.Tasks;
using Xamarin.Forms;

// アプリ利用者（ユーザ）のデータクラス

namespace MideVo.Models
{
    /// <summary>
    /// The app user: the user number and PIN, the access token and the V1 card carried over. A
    /// token the server hands out is also given to IPlatformService, which every later request
    /// reads it from.
    /// </summary>
    public class CUser : BindableBase, ICUser
    {
        private string _userNumber = "";
        public string UserNumber { get { return _userNumber; } set { SetProperty(ref _userNumber, value); } }
        private string _pin = "";
        public string Pin { get { return _pin; } set { SetProperty(ref _pin, value); } }
        private string _accessToken = "";
        public string AccessToken { get { return _accessToken; } set { SetProperty(ref _accessToken, value); } }
        private IsFromV1 _isFromV1;
        public IsFromV1 IsFromV1 { get { return _isFromV1; } set { SetProperty(ref _isFromV1, value); } }
        private string _deviceToken = "";
        public string DeviceToken { get { return _deviceToken; } set { SetProperty(ref _deviceToken, value); } }
        private string _mailAddress = "";
        public string MailAddress { get { return _mailAddress; } set { SetProperty(ref _mailAddress, value); } }
        private int _v1CardKey;
        public int V1CardKey { get { return _v1CardKey; } set { SetProperty(ref _v1CardKey, value); } }
        private string _v1CardSecret = "";
        public string V1CardSecret { get { return _v1CardSecret; } set { SetProperty(ref _v1CardSecret, value); } }
        /// <summary>
        /// Filled only by AuthenticateUserAsync, and left out of JSON, unlike the other fields.
        /// </summary>
        private string _memberNumber = "";
        [JsonIgnore]
        public string MemberNumber { get { return _memberNumber; } set { SetProperty(ref _memberNumber, value); } }

        public CUser()
        {
        }

        /// <summary>
        /// ユーザ登録 (POST /c/User/)
        /// </summary>
        public async Task<Result> AddUserAsync()
        {
            var http = new CfHttpClientUser();
            var res = await http.Add().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }
            // The same name-based error check as the other calls precedes this cast.
            var userPostRes = (CUserPostRes)res;
            UserNumber = userPostRes.UserNumber;
            Pin = userPostRes.Pin;
            V1CardKey = userPostRes.V1CardKey;
            V1CardSecret = userPostRes.V1CardSecret;
            // A fresh registration is always marked Normal.
            IsFromV1 = IsFromV1.Normal;
            // The device token is read from the client, not from the response.
            DeviceToken = http.DeviceToken;
            UpdateAccessToken(userPostRes.AccessToken);
            return Result.Success;
        }

        /// <summary>
        /// ユーザ情報更新 (PUT /c/User/): the mail address and the device token.
        /// </summary>
        public async Task<Result> EditUserAsync()
        {
            var http = new CfHttpClientUser();
            http.PutParameter.MailAddress = MailAddress;
            // An empty token is not assigned, so the client's own parameter value is sent for it.
            if (!string.IsNullOrEmpty(DeviceToken))
            {
                http.PutParameter.DeviceToken = DeviceToken;
            }
            var res = await http.Edit().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }
            return Result.Success;
        }

        /// <summary>
        /// ユーザ削除 (DELETE /c/User/)
        /// </summary>
        public async Task<Result> DeleteUserAsync()
        {
            var http = new CfHttpClientUser();
            var res = await http.Delete().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }
            return Result.Success;
        }

        /// <summary>
        /// 認証 (POST /c/App/): a user number and PIN, or a mail address and password.
        /// </summary>
        public async Task<Result> AuthenticateUserAsync(string userNumberOrMail, string password)
        {
            var http = new CfHttpClientApp();
            http.Parameter.UserNumberOrMail = userNumberOrMail;
            http.Parameter.PinOrPass = password;
            var res = await http.Authenticate().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }
            var appPostRes = (CAppPostRes)res;
            UserNumber = appPostRes.UserNumber;
            Pin = appPostRes.Pin;
            // Here IsFromV1 comes from the server, whereas registration and the V1 path set it
            // themselves.
            IsFromV1 = appPostRes.IsFromV1;
            MailAddress = appPostRes.MailAddress;
            V1CardKey = appPostRes.V1CardKey;
            V1CardSecret = appPostRes.V1CardSecret;
            MemberNumber = appPostRes.MemberNumber;
            UpdateAccessToken(appPostRes.AccessToken);
            return Result.Success;
        }

        /// <summary>
        /// V1のカードキーと秘密鍵でV2に認証する (POST /c/AccessTokenV1/)
        /// </summary>
        public async Task<Result> AuthenticateUserV1ToV2Async(int cardKey, string cardSecret)
        {
            var http = new CfHttpClientAccessTokenV1();
            http.Parameter.V1CardKey = cardKey;
            http.Parameter.V1CardSecret = cardSecret;
            var res = await http.Post().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }
            var accessTokenV1PostRes = (CAccessTokenV1PostRes)res;
            UserNumber = accessTokenV1PostRes.UserNumber;
            Pin = accessTokenV1PostRes.Pin;
            MailAddress = accessTokenV1PostRes.MailAddress;
            // The key and secret are stored from the arguments; the response does not carry them.
            V1CardKey = cardKey;
            V1CardSecret = cardSecret;
            // Marks the user as coming from V1, whatever IsFromV1 held before.
            IsFromV1 = IsFromV1.FromV1;
            UpdateAccessToken(accessTokenV1PostRes.AccessToken);
            return Result.Success;
        }

        // アクセストークンを保持し、以降の通信で使うようにする
        private void UpdateAccessToken(string accessToken)
        {
            AccessToken = accessToken;
            // DependencyService.Get resolves the registered platform implementation. The token is
            // stored there after the property is set.
            DependencyService.Get<IPlatformService>().AccessToken = accessToken;
        }
    }
}
