/*
 * Wraps HttpClient to call the app's JSON API and a few outside services, and turns every response
 * or failure into one loosely typed result. Each instance gathers device, version and token values
 * once in its constructor. Callers then set Endpoint and SendParameter and call CallAsync or
 * CallS3Async, which choose a base address and headers from Endpoint before sending. The result is
 * the deserialized T, an empty string, or an ErrResponce whose result code tells which failure
 * happened, so callers must test its type. The subclasses fix an endpoint, prefill a parameter
 * object from the base values, and pair it with a request type and a response type.
 */
using FenmeTra;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Reflection;
using Prism;
using Prism.Ioc;
using Xamarin.Forms;
using MideVo.Views;
using MideVo.Models;
using System.Net.Http;
using System.Net;
using System.Web;

namespace MideVo.Utilities
{
    public class CfHttpClient : HttpClient
    {
        //---------------
        // enum
        //---------------
        public enum RequestType
        {
            /// <summary>
            /// Chooses the HTTP verb in CallAsync: Get sends the parameters in the query string,
            /// and the other three send them as a JSON body.
            /// </summary>
            Get,
            Post,
            Put,
            Delete,
        }
        //---------------
        // original..
        //---------------
        public string AppKey { get; set; }
        /// <summary>
        /// AppVersion joins the resource version and the platform version with a space; OsVersion
        /// joins the OS name and version with no separator.
        /// </summary>
        public string AppVersion { get; set; }
        public string OsVersion { get; set; }
        public string DeviceToken { get; set; }
        public DeviceType DeviceType { get; set; }
        /// <summary>
        /// A path relative to BaseAddress. CallAsync compares it with ApiEndpoint values to choose
        /// the host and headers, and for Get it appends the query string, so after a GET call it
        /// holds the full path and query.
        /// </summary>
        public string Endpoint = "";
        public string ContentType = "application/json";
        public string Authorization = "";
        /// <summary>
        /// Serialized as JSON and also, when not null, flattened into form-encoded pairs through
        /// ConvertToDictionary; the request type decides which of the two is sent.
        /// </summary>
        public object SendParameter;
        public RequestType requestType;
        //---------------
        // constractor
        //---------------
        public CfHttpClient(bool CreateMember = true) : base(
            new HttpClientHandler
            {
                UseCookies = false
            }
        )
        {
            // 30000 ms is a 30-second limit per request; a timeout ends in the general catch of
            // CallAsync as ApiExceptionError.
            Timeout = TimeSpan.FromMilliseconds(30000);
            if(CreateMember)
            {
                // When CreateMember is false, DeviceToken stays null and Authorization stays
                // empty, so CallAsync later sends the placeholder token.
                DeviceToken = DependencyService.Get<IPlatformService>().DeviceToken;
                Authorization = DependencyService.Get<IPlatformService>().AccessToken;
                // 起動直後通知タップなどで、DependencyService に値が入ってないことがあるためその時は入れるようにする。
                if(string.IsNullOrEmpty(DeviceToken) && string.IsNullOrEmpty(Authorization))
                {
                    // Runs only when both tokens are empty. It reads the stored user through
                    // DataManager.Load and copies both values back into the platform service, so
                    // later clients get them from there directly.
                    DataManager tmpDataManager = new DataManager();
                    tmpDataManager.Load();
                    Authorization = tmpDataManager.User.AccessToken;
                    DeviceToken = tmpDataManager.User.DeviceToken;
                    DependencyService.Get<IPlatformService>().AccessToken = Authorization;
                    DependencyService.Get<IPlatformService>().DeviceToken = DeviceToken;
                }
            }
            // Read from the application resource dictionary; the cast assumes the resource is a
            // string.
            AppKey = (string)PrismApplicationBase.Current.Resources["AppKey"];
            AppVersion = (string)PrismApplicationBase.Current.Resources["AppVersion"] + " " + DependencyService.Get<IPlatformService>().AppVersion;
            OsVersion = DependencyService.Get<IPlatformService>().OsName + DependencyService.Get<IPlatformService>().OsVersion;
            // Any platform other than iOS is reported as AndroidApp, not only Android.
            if (Device.RuntimePlatform == Device.iOS)
            {
                DeviceType = DeviceType.IosApp;
            }
            else
            {
                DeviceType = DeviceType.AndroidApp;
            }
        }

        /// <summary>
        /// Classのプロパティを Dictionaryで取得する
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Dictionary<string, string> ConvertToDictionary(object model)
        {
            // Flattens each public property of the object into string pairs for form encoding;
            // every property yields at least one entry.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (PropertyInfo prop in model.GetType().GetProperties())
            {
                var val = prop.GetValue(model);
                if(val != null){
                    // Example: string[] {"a","b"} on a property Tags gives Tags[0]=a and
                    // Tags[1]=b, while {} or {"","b"} gives a single Tags entry with an empty
                    // value, so later elements are dropped when the first one is empty.
                    if (typeof(string[]) == val.GetType()){
                        var tmpValue = (string[])val;
                        if(tmpValue.Length == 0 || tmpValue[0] == "")
                        {
                            dic.Add(prop.Name, "");
                        }
                        else
                        {
                            int i = 0;
                            foreach (string s in tmpValue)
                            {
                                string arrayAccessKey = $"{prop.Name}[{i}]";
                                i++;
                                dic.Add(arrayAccessKey, s);
                            }
                        }
                    }else{
                        // Other values go through ToString, so an enum becomes its member name.
                        var _v = val.ToString();
                        dic.Add(prop.Name, _v);
                    }
                } else{
                    // Null values are kept as empty strings rather than left out, so the key still
                    // appears in the request.
                    dic.Add(prop.Name, "");
                }
            }
            return dic;
        }

        /// <summary>
        /// Endpointによって、設定するヘッダーを分岐。
        /// </summary>
        private void SetHeader()
        {
            // Ecbeing goods paths get no extra headers, the tracking and YouTube paths get only
            // cache-control, and every other endpoint gets the bearer token, X-App-Key and
            // cache-control. All of these go into DefaultRequestHeaders and apply to every later
            // request on this instance.
            if (Endpoint == ApiEndpoint.OkGoodsOnEcbeing ||
                    Endpoint == ApiEndpoint.OkGoodsOnEcbeingStg)
            {
            }
            else if (Endpoint == ApiEndpoint.OkTrackingOnBdash)
            {
                // _rails_tracking_session_ECBEING_ドメインのCookieがほしいがCookieをオフにしているのでこっちで対応
                DefaultRequestHeaders.Add("cache-control", "no-cache");
            }
            else if (Endpoint == ApiEndpoint.OkYouTubeApiPlayLists ||
                    Endpoint == ApiEndpoint.OkYouTubeApiPlayListItems)
            {
                DefaultRequestHeaders.Add("cache-control", "no-cache");
            }
            else
            {
                // CallAsync replaces an empty Authorization with a placeholder before calling
                // SetHeader, so this header always carries a token after "Bearer ".
                DefaultRequestHeaders.Add("Authorization", "Bearer " + Authorization);
                DefaultRequestHeaders.Add("X-App-Key", AppKey);
                DefaultRequestHeaders.Add("cache-control", "no-cache");                
            }
        }
    
        /// <summary>
        /// ### 基本クラス ###
        /// API: CallAsync
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="requestType"></param>
        /// <returns></returns>
        public async Task<Object> CallAsync<T>(RequestType requestType)
        {
            // Defaults to the API host from resources and is replaced below for the outside
            // services. These Endpoint comparisons run before the Get branch appends a query to
            // Endpoint.
            BaseAddress = new Uri((string)Application.Current.Resources["BaseAddressApi"]);
            if (Endpoint == ApiEndpoint.OkGoodsOnEcbeing)
            {
                BaseAddress = new Uri((string)Application.Current.Resources["BaseAddressEcbeingApi"]);
                string remEcbeingApiUrl = (string)Application.Current.Resources["BaseAddressEcbeingApi"];
                // If the configured Ecbeing address contains the staging host name past its first
                // character, the path switches to the /stg variant. SetHeader accepts both paths.
                if (0 < remEcbeingApiUrl.IndexOf("shop-staging.example"))
                {
                    // UATサーバー
                    Endpoint = ApiEndpoint.OkGoodsOnEcbeingStg;
                }
            }
            else if (Endpoint == ApiEndpoint.OkTrackingOnBdash)
            {
                BaseAddress = new Uri((string)Application.Current.Resources["BaseAddressBdashApi"]);
            }
            else if (Endpoint == ApiEndpoint.OkYouTubeApiPlayLists ||
                    Endpoint == ApiEndpoint.OkYouTubeApiPlayListItems)
            {
                BaseAddress = new Uri((string)Application.Current.Resources["YouTubeApi"]);
            }
            HttpResponseMessage responseMessage = null;
            try
            {
                if (string.IsNullOrEmpty(Authorization))
                {
                    Authorization = "dummy";
                }
                SetHeader();
                // The JSON body is built even for GET, where it is not sent; a null SendParameter
                // serializes to "null".
                var jsonsendParam = JsonConvert.SerializeObject(SendParameter);
                StringContent requestContent = new StringContent("");
                requestContent = new StringContent(jsonsendParam, Encoding.UTF8, ContentType);
                string postBodyString = "";
                if (SendParameter != null)
                {
                    // Example: a parameter object with AppVersion "1.0" and OsVersion "iOS15"
                    // becomes AppVersion=1.0&OsVersion=iOS15.
                    postBodyString = await new FormUrlEncodedContent(ConvertToDictionary(SendParameter)).ReadAsStringAsync().ConfigureAwait(false);
                }
                switch (requestType)
                {
                    case RequestType.Get:
                        // If Endpoint already has a query, the pairs are appended with "&",
                        // otherwise with "?". For example, /c/Services/ becomes
                        // /c/Services/?AppVersion=1.0&OsVersion=iOS15, and with no parameters the
                        // path ends in a bare "?".
                        if (0 < Endpoint.IndexOf("?"))
                        {
                            Endpoint = Endpoint + "&" + postBodyString;
                        }else
                        {
                            Endpoint = Endpoint + "?" + postBodyString;
                        }
                        var requestMessage = new HttpRequestMessage(HttpMethod.Get, Endpoint);
                        responseMessage = await SendAsync(requestMessage).ConfigureAwait(false);
                        break;
                    case RequestType.Delete:
                        var requestMessageDel = new HttpRequestMessage(HttpMethod.Delete, Endpoint);
                        // Delete, Post and Put all send the JSON body as UTF-8 with ContentType.
                        requestMessageDel.Content = requestContent;
                        responseMessage = await SendAsync(requestMessageDel).ConfigureAwait(false);
                        break;
                    case RequestType.Post:
                        var requestMessagePost = new HttpRequestMessage(HttpMethod.Post, Endpoint);
                        requestMessagePost.Content = requestContent;
                        responseMessage = await SendAsync(requestMessagePost).ConfigureAwait(false);
                        break;
                    case RequestType.Put:
                        var requestMessagePut = new HttpRequestMessage(HttpMethod.Put, Endpoint);
                        requestMessagePut.Content = requestContent;
                        responseMessage = await SendAsync(requestMessagePut).ConfigureAwait(false);
                        break;
                }
                string contentStr = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
                // Starts as ConnectError with an empty message and is reused below for the failure
                // codes that this method assigns itself.
                ErrResponce result = CreateErrRes();
                //ErrResponce {"result":300,"message":"バーコードがありません。"}
                if (responseMessage.IsSuccessStatusCode)
                {
                    // A success with an empty body returns the empty string, not an instance of T.
                    if (string.IsNullOrEmpty(contentStr)) {
                        return "";
                    }
                    var responseObj = JsonConvert.DeserializeObject<T>(contentStr);
                    if (responseObj != null)
                    {
                        return responseObj;
                    }
                    // Reached when the body deserializes to null, for example the literal null.
                    // Malformed JSON throws instead and ends in the general catch as
                    // ApiExceptionError.
                    result.result = Result.HttpStatusOkButJsonInvalid;
                    return result;
                }
                if (string.IsNullOrEmpty(contentStr)) {
                    result.result = Result.HttpStatusErrAndJsonNotFound;
                    return result;
                }
                // An HTML error page has no JSON, so the HTTP status number itself becomes the
                // result code; for example, 404 becomes (Result)404.
                if (contentStr.Contains("<html")) {
                    result.result = (Result)responseMessage.StatusCode;
                    return result;
                }
                // A failing status whose JSON result equals Success is reported as
                // HttpStatusErrAndJsonInvalid. A body of null leaves errRes null, and the
                // resulting exception ends in the general catch.
                ErrResponce errRes = JsonConvert.DeserializeObject<ErrResponce>(contentStr);
                if (errRes.result == Result.Success){
                    result.result = Result.HttpStatusErrAndJsonInvalid;
                    return result;
                }
                // Otherwise the server's own ErrResponce, with its code and message, is returned
                // unchanged.
                return errRes;
            }
            catch (HttpRequestException ex)
            {
                // Exceptions map to codes: HttpRequestException gives NetworkUnavailableError,
                // WebException gives ConnectError, and anything else, including timeouts and JSON
                // errors, gives ApiExceptionError. Each result carries a prefix plus the exception
                // message.
                string msg = "CallAsync() HttpRequestException : " + ex.Message;
                ErrResponce result = CreateErrRes(msg);
                result.result = Result.NetworkUnavailableError;
                return result;
            }
            catch (WebException ex)
            {
                string msg = "CallAsync() WebException : " + ex.Message;
                ErrResponce result = CreateErrRes(msg);
                result.result = Result.ConnectError;
                return result;
            }
            catch (Exception ex)
            {
                string msg = "CallAsync() 接続エラー（例外エラー:Exception）" + ex.Message;
                ErrResponce result = CreateErrRes(msg);
                result.result = Result.ApiExceptionError;
                return result;
            }
        }
        /// <summary>
        /// Builds the default failure, ConnectError with the given message (empty by default);
        /// callers overwrite result.
        /// </summary>
        private ErrResponce CreateErrRes(string message="") {
            return new ErrResponce
            {
                result = Result.ConnectError,
                message = message
            };
        }
        /// <summary>
        /// ### 基本クラス ###
        /// API: CallS3Async
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="requestType"></param>
        /// <returns></returns>
        public async Task<Object> CallS3Async<T>(RequestType requestType)
        {
            // Fetches a file from the S3 base address with a plain GET: no auth headers, no query
            // string and no SendParameter, with Endpoint used as the file path.
            BaseAddress = new Uri((string)Application.Current.Resources["BaseAddressS3"]);
            HttpResponseMessage responseMessage;
            try
            {
                DefaultRequestHeaders.Add("cache-control", "no-cache");
                var requestMessage = new HttpRequestMessage(HttpMethod.Get, Endpoint);
                responseMessage = await SendAsync(requestMessage).ConfigureAwait(false);
                string contentStr = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
                ErrResponce result = CreateErrRes();
                // Success handling matches CallAsync: an empty body gives "", and a body that
                // deserializes to null gives HttpStatusOkButJsonInvalid.
                if (responseMessage.IsSuccessStatusCode)
                {
                    //{"min_version":"1.0.0"}
                    if (string.IsNullOrEmpty(contentStr))
                    {
                        return "";
                    }
                    var responseObj = JsonConvert.DeserializeObject<T>(contentStr);
                    if(responseObj != null)
                    {
                        return responseObj;
                    }
                    result.result = Result.HttpStatusOkButJsonInvalid;
                    return result;
                }
                if (string.IsNullOrEmpty(contentStr))
                {
                    //jsonファイルがno dataで返ってくる
                    result.result = Result.HttpStatusErrAndJsonNotFound;
                    return result;
                }
                // There is no HTML check here, so an HTML error page fails deserialization and
                // returns ApiExceptionError.
                ErrResponce errRes = JsonConvert.DeserializeObject<ErrResponce>(contentStr);
                if (errRes.result == Result.Success){
                    result.result = Result.HttpStatusErrAndJsonInvalid;
                    return result;
                }
                return errRes;
            }
            catch (WebException)
            {
                // A WebException returns ConnectError with no message. HttpRequestException has no
                // catch of its own and reaches the general catch.
                ErrResponce result = CreateErrRes();
                result.result = Result.ConnectError;
                return result;
            }
            catch (Exception ex)
            {
                string msg = "CallS3Async() 接続エラー（例外エラー）" + ex.Message;
                ErrResponce result = CreateErrRes(msg);
                result.result = Result.ApiExceptionError;
                return result;
            }
        }
    }

    /// <summary>
    /// Client for the user endpoint, holding one parameter object per verb, each prefilled in the
    /// constructor from the base class values.
    /// </summary>
    public class CfHttpClientUser : CfHttpClient 
    {
        public CUserPostParam PostParameter { get; set; }
        public CUserPutParam PutParameter { get; set; }
        public CUserDeleteParam DeleteParameter { get; set; }
        public CfHttpClientUser() : base(true) 
        {
            //---------------
            // original..
            //---------------
            Endpoint = ApiEndpoint.User;
            PostParameter = new CUserPostParam();
            PutParameter = new CUserPutParam();
            DeleteParameter = new CUserDeleteParam();
            // App and OS versions go to all three parameter objects, the device token only to Put
            // and Post, and the device type only to Post.
            PutParameter.AppVersion = DeleteParameter.AppVersion = PostParameter.AppVersion = AppVersion;
            PutParameter.OsVersion = DeleteParameter.OsVersion = PostParameter.OsVersion = OsVersion;
            PutParameter.DeviceToken = PostParameter.DeviceToken = DeviceToken;
            PostParameter.DeviceType = DeviceType;
            // Registration defaults: empty mail and password, unknown gender, zero birth year and
            // month, no prefecture, and push enabled. Callers overwrite what they know before
            // calling Add.
            PostParameter.MailAddress = "";
            PostParameter.V1Password = "";
            PostParameter.V1Gender = Gender.Unknown;
            PostParameter.V1BirthYear = 0;
            PostParameter.V1BirthMonth = 0;
            PostParameter.V1Prefcode = Pref.None;
            PostParameter.V1IsPushDisable = IsDisable.Enable;
        }
        /// <summary>
        /// Add posts, Edit puts and Delete deletes. Each sets SendParameter first because CallAsync
        /// reads it. Add expects CUserPostRes and the other two expect ApiOKRes.
        /// </summary>
        public async Task<Object> Add() 
        {
            SendParameter = PostParameter;
            return await CallAsync<CUserPostRes>(RequestType.Post).ConfigureAwait(false);
        }
        public async Task<Object> Edit()
        {
            SendParameter = PutParameter;
            return await CallAsync<ApiOKRes>(RequestType.Put).ConfigureAwait(false);
        }
        public async Task<Object> Delete()
        {
            SendParameter = DeleteParameter;
            return await CallAsync<ApiOKRes>(RequestType.Delete).ConfigureAwait(false);
        }
    }
    /// <summary>
    /// Client for the app endpoint; Authenticate posts the device and version data and expects
    /// CAppPostRes.
    /// </summary>
    public class CfHttpClientApp : CfHttpClient
    {
        public CAppPostParam Parameter { get; set; }
        public CfHttpClientApp() : base(true)
        {
            //---------------
            // original..
            //---------------
            Endpoint = ApiEndpoint.App;
            Parameter = new CAppPostParam();
            Parameter.AppVersion = AppVersion;
            Parameter.OsVersion = OsVersion;
            Parameter.DeviceToken = DeviceToken;
            Parameter.DeviceType = DeviceType;
        }
        public async Task<Object> Authenticate()
        {
            SendParameter = Parameter;
            return await CallAsync<CAppPostRes>(RequestType.Post).ConfigureAwait(false);
        }
    }
    /// <summary>
    /// Client for the services list; Get() sends the versions as query parameters and expects a
    /// list of CServiceRes.
    /// </summary>
    public class CfHttpClientServices : CfHttpClient
    {
        public CServicesGetParam Parameter { get; set; }
        public CfHttpClientServices() : base(true) 
        {
            //---------------
            // original..
            //---------------
            Endpoint = ApiEndpoint.Services;
            Parameter = new CServicesGetParam();
            Parameter.AppVersion = AppVersion;
            Parameter.OsVersion = OsVersion;
        }
        public async Task<Object> Get() 
        {
            SendParameter = Parameter;
            return await CallAsync<List<CServiceRes>>(RequestType.Get).ConfigureAwait(false);
        }
        public async Task<Object> Get(string ServiceId)
        {
            // Example: ServiceId "12" sets Endpoint to /c/Services/12/ and expects one
            // CServiceRes. Endpoint keeps this value for later calls on the same instance.
            Endpoint = ApiEndpoint.Services + ServiceId + "/";
            SendParameter = Parameter;
            return await CallAsync<CServiceRes>(RequestType.Get).ConfigureAwait(false);
        }
    }
    public class CfHttpClientService : CfHttpClient
    {
        public CServiceGetParam ParameterGet { get; set; }
        public CServicePostParam ParameterPost { get; set; }
        /// <summary>
        /// Get and Post both set Endpoint to the single-service path before calling, so the
        /// Services value set here is replaced on every call. Barcodes and Pin start empty.
        /// </summary>
        public CfHttpClientService() : base(true)
        {
            //---------------
            // original..
            //---------------
            Endpoint = ApiEndpoint.Services;
            ParameterGet = new CServiceGetParam();
            ParameterGet.AppVersion = AppVersion;
            ParameterGet.OsVersion = OsVersion;
            ParameterGet.ServiceBarcode = "";
            ParameterPost = new CServicePostParam();
            ParameterPost.AppVersion = AppVersion;
            ParameterPost.OsVersion = OsVersion;
            ParameterPost.CardBarcode = "";
            ParameterPost.Pin = "";
        }
        public async Task<Object> Get()
        {
            // Get sends the service barcode as a query parameter; Post sends the card barcode and
            // Pin in a JSON body.
            Endpoint = ApiEndpoint.Service;
            SendParameter = ParameterGet;
            return await CallAsync<CServiceRes>(RequestType.Get).ConfigureAwait(false);
        }
        public async Task<Object> Post()
        {
            Endpoint = ApiEndpoint.Service;
            SendParameter = ParameterPost;
            return await CallAsync<CServiceRes>(RequestType.Post).ConfigureAwait(false);
        }
    }
}
