/*
 * Holds one service and the user's membership in it as bindable properties, filled either from a
 * server response or copied from another instance. The three Get methods fetch a service response
 * through the HTTP client classes. If the response is an ErrResponce they return its result;
 * otherwise they pass it to UpdateWithJson, which resets the cached display values and starts the
 * logo download. GetServiceDetail loads further detail by JsonFilename, so an earlier update must
 * have set that filename. It then hands the detail's schemas to Member and resolves the banner
 * image.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using FenmeTra;
using MideVo.Utilities;

namespace MideVo.Models
{
    public class CService : Prism.Mvvm.BindableBase, ICService, INotifyPropertyChanged
    {
        /// <summary>
        /// -1 marks a service not yet loaded, and ShortName reads this field to decide what to
        /// show.
        /// </summary>
        private int _serviceId = -1;
        public int ServiceId
        {
            get { return _serviceId; }
            set { SetProperty(ref _serviceId, value); }
        }

        private string _serviceName = "";
        public string ServiceName
        {
            get { return _serviceName; }
            set { SetProperty(ref _serviceName, value); }
        }

        private string _shortName = "";
        public string ShortName
        {
            get
            {
                // While ServiceId is still -1 the getter ignores _shortName and returns a fixed
                // add-service label, so an unloaded entry can be shown as a slot for adding a
                // service.
                if (_serviceId == -1)
                {
                    return "＋ サービスを追加";
                }
                else
                {
                    return _shortName;
                }
            }
            set { SetProperty(ref _shortName, value); }
        }

        private string _catchCopy = "";
        public string CatchCopy
        {
            get { return _catchCopy; }
            set { SetProperty(ref _catchCopy, value); }
        }

        private string _jsonFilename = "";
        public string JsonFilename
        {
            get { return _jsonFilename; }
            set { SetProperty(ref _jsonFilename, value); }
        }

        private string _logoImageFilename = "";
        public string LogoImageFilename
        {
            get { return _logoImageFilename; }
            set { SetProperty(ref _logoImageFilename, value); }
        }

        private RegisterStatus _registerStatus;
        public RegisterStatus RegisterStatus
        {
            get { return _registerStatus; }
            set { SetProperty(ref _registerStatus, value); }
        }

        private string _memberNumber = "";
        public string MemberNumber
        {
            get { return _memberNumber; }
            set { SetProperty(ref _memberNumber, value); }
        }

        private IsEnable _isPush;
        public IsEnable IsPush
        {
            get { return _isPush; }
            set { SetProperty(ref _isPush, value); }
        }

        private string _lastName = "";
        public string LastName
        {
            get { return _lastName; }
            set { SetProperty(ref _lastName, value); }
        }

        private string _firstName = "";
        public string FirstName
        {
            get { return _firstName; }
            set { SetProperty(ref _firstName, value); }
        }

        /// <summary>
        /// Cached formatted form of MemberNumber; null means not yet computed, and the getter then
        /// builds it with Util.ConvertBarcodeToSeparated and keeps it until it is set to null
        /// again.
        /// </summary>
        private string _memberNumberForView;
        public string MemberNumberForView
        {
            get
            {
                if (_memberNumberForView == null)
                {
                    _memberNumberForView = Util.ConvertBarcodeToSeparated(MemberNumber);
                }

                return _memberNumberForView;
            }

            set { SetProperty(ref _memberNumberForView, value); }
        }

        /// <summary>
        /// Cached full name, null until first read; for example LastName "A" and FirstName "B" give
        /// "AB" with no separator. It does not follow later name changes until it is reset to null.
        /// </summary>
        private string _memberName;
        public string MemberName
        {
            get
            {
                if (_memberName == null)
                {
                    _memberName = LastName + FirstName;
                }

                return _memberName;
            }

            set { SetProperty(ref _memberName, value); }
        }

        private CServiceDetail _serviceDetail = new CServiceDetail();
        public CServiceDetail ServiceDetail
        {
            get { return _serviceDetail; }
            set { SetProperty(ref _serviceDetail, value); }
        }

        private CMember _member = new CMember();
        public CMember Member
        {
            get { return _member; }
            set { SetProperty(ref _member, value); }
        }

        /// <summary>
        /// A plain file name converts implicitly to an ImageSource, so both images start with the
        /// bundled placeholder until a real file is resolved.
        /// </summary>
        private ImageSource _logoImageSource = "NoImageEmpty.png";
        public ImageSource LogoImageSource
        {
            get { return _logoImageSource; }
            set
            {
                SetProperty(ref _logoImageSource, value);
            }
        }

        private ImageSource _bannerImageSource = "NoImageEmpty.png";
        public ImageSource BannerImageSource
        {
            get { return _bannerImageSource; }
            set
            {
                SetProperty(ref _bannerImageSource, value);
            }
        }

        /// <summary>
        /// True only when UpdateBannerImageSource assigned a configured or downloaded banner, false
        /// when it fell back to the placeholder.
        /// </summary>
        private bool _hasBunnerImage;
        public bool HasBunnerImage
        {
            get { return _hasBunnerImage; }
            set
            {
                SetProperty(ref _hasBunnerImage, value);
            }
        }

        public CService()
        {

        }

        /// <summary>
        /// Copies a server response into the bound properties; each setter raises a change only
        /// when its value actually differs.
        /// </summary>
        public void UpdateWithJson(CServiceRes json)
        {
            ServiceId = json.ServiceId;
            // 会員の API (退会など) はこのサービスの会員として呼ぶ
            Member.ServiceId = json.ServiceId;
            ServiceName = json.ServiceName;
            ShortName = json.ShortName;
            CatchCopy = json.CatchCopy;
            JsonFilename = json.JsonFilename;
            LogoImageFilename = json.LogoImageFilename;
            RegisterStatus = json.RegisterStatus;
            IsPush = json.IsPush;
            LastName = json.LastName;
            FirstName = json.FirstName;

            // An empty or null MemberNumber in the response keeps the number already held instead
            // of clearing it.
            if (!string.IsNullOrEmpty(json.MemberNumber))
            {
                MemberNumber = json.MemberNumber;
            }

            // Setting the caches to null raises PropertyChanged, so bound views read them again
            // and the getters rebuild them from the new MemberNumber and names.
            MemberNumberForView = null;
            MemberName = null;

            // The returned task is not awaited, so this method returns before any logo download
            // completes and LogoImageSource changes later.
            UpdateLogoImageSource();
        }

        /// <summary>
        /// Copies another instance's values; unlike UpdateWithJson it takes MemberNumber even when
        /// it is empty, and it leaves Member, Member.ServiceId and ServiceDetail untouched.
        /// </summary>
        public void UpdateWithService(CService service)
        {
            ServiceId = service.ServiceId;
            ServiceName = service.ServiceName;
            ShortName = service.ShortName;
            CatchCopy = service.CatchCopy;
            JsonFilename = service.JsonFilename;
            LogoImageFilename = service.LogoImageFilename;
            RegisterStatus = service.RegisterStatus;
            MemberNumber = service.MemberNumber;
            IsPush = service.IsPush;
            LastName = service.LastName;
            FirstName = service.FirstName;

            MemberNumberForView = null;
            MemberName = null;

            UpdateLogoImageSource();
        }

        /// <summary>
        /// Returns the detail fetch's result, but the schema and banner steps below run whatever
        /// that result was.
        /// </summary>
        public async System.Threading.Tasks.Task<Result> GetServiceDetail()
        {
            // The steps after this await resume on the caller's context, so property-change
            // notifications are raised there.
            Result result = await ServiceDetail.GetServiceDetail(JsonFilename);

            // Member reads the schemas from the detail just loaded, so this step must follow the
            // fetch.
            UpdateMemberSchemas();
            await UpdateBannerImageSource();

            return result;
        }

        public void UpdateMemberSchemas()
        {
            Member.UpdateSchemas(ServiceDetail.Schemas);
        }

        /// <summary>
        /// Time of the last successful fetch by GetServiceWithServiceId; the barcode lookups do not
        /// set it.
        /// </summary>
        public DateTime? LastApiConnentionTime { get; set; }

        /// <summary>
        /// Skips the request and reports Success when CfTimer.CalcTimerCount between now and
        /// LastApiConnentionTime is below 60; passing false as the second argument always fetches.
        /// </summary>
        public async System.Threading.Tasks.Task<Result> GetServiceWithServiceId(int serviceId, bool isCheckLastApiConnentionTime = true)
        {
            if (isCheckLastApiConnentionTime == true)
            {
                if (LastApiConnentionTime != null)
                {
                    if (Utilities.CfTimer.CalcTimerCount(DateTime.Now, (DateTime)LastApiConnentionTime) < 60)
                    {
                        return Result.Success;
                    }
                }
            }

            CfHttpClientServices services = new CfHttpClientServices();
            object response = await services.Get(serviceId.ToString());

            // The client returns either an ErrResponce or a CServiceRes as object, told apart by
            // runtime type name; on error nothing is updated and the timestamp stays as it was.
            if (response.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)response).result;
            }

            CServiceRes json = (CServiceRes)response;
            UpdateWithJson(json);
            // Stamped only after a successful update, so a failed call does not open a new
            // 60-count window.
            LastApiConnentionTime = DateTime.Now;

            return Result.Success;
        }

        public async System.Threading.Tasks.Task<Result> GetServiceWithServiceBarcode(string serviceBarcode)
        {
            CfHttpClientService service = new CfHttpClientService();
            service.ParameterGet.ServiceBarcode = serviceBarcode;
            // With ConfigureAwait(false) the rest, including UpdateWithJson and its change
            // notifications, may continue off the caller's context.
            object response = await service.Get().ConfigureAwait(false);

            if (response.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)response).result;
            }

            CServiceRes json = (CServiceRes)response;
            UpdateWithJson(json);

            return Result.Success;
        }

        public async System.Threading.Tasks.Task<Result> GetServiceWithCardBarcodeAndPin(string cardBarcode, string pin)
        {
            CfHttpClientService service = new CfHttpClientService();
            service.ParameterPost.CardBarcode = cardBarcode;
            service.ParameterPost.Pin = pin;
            object response = await service.Post().ConfigureAwait(false);

            if (response.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)response).result;
            }

            CServiceRes json = (CServiceRes)response;
            UpdateWithJson(json);

            return Result.Success;
        }

        /// <summary>
        /// Resolves the logo to a local file path, downloading from the BaseAddressS3 resource
        /// address only when no local copy exists; an empty filename falls back to the placeholder.
        /// </summary>
        public async System.Threading.Tasks.Task UpdateLogoImageSource()
        {
            string uri = (string)Application.Current.Resources["BaseAddressS3"];

            if (string.IsNullOrEmpty(LogoImageFilename))
            {
                LogoImageSource = "NoImageEmpty.png";
            }
            else
            {
                CfHttpClientForImageDownload logo = new CfHttpClientForImageDownload(uri, LogoImageFilename, "");

                if (logo.DownloadFileExists() == false)
                {
                    await logo.DownloadFileIfNeedAsync();
                }

                LogoImageSource = logo.FilePath;
            }
        }

        /// <summary>
        /// Picks the banner in priority order: a SpecialBunnerImage from AppConfig wins; an empty
        /// BannerImageFilename gives the placeholder with HasBunnerImage false; otherwise the file
        /// is downloaded if not already stored. It reads ServiceDetail, so the result depends on
        /// the detail fetched before it.
        /// </summary>
        public async System.Threading.Tasks.Task UpdateBannerImageSource()
        {
            string uri = (string)Application.Current.Resources["BaseAddressS3"];
            AppConfig config = new AppConfig();

            if (!string.IsNullOrEmpty(config.SpecialBunnerImage))
            {
                BannerImageSource = config.SpecialBunnerImage;
                HasBunnerImage = true;
            }
            else if (string.IsNullOrEmpty(ServiceDetail.BannerImageFilename))
            {
                BannerImageSource = "NoImageEmpty.png";
                HasBunnerImage = false;
            }
            else
            {
                CfHttpClientForImageDownload banner = new CfHttpClientForImageDownload(uri, ServiceDetail.BannerImageFilename, "");

                if (banner.DownloadFileExists() == false)
                {
                    await banner.DownloadFileIfNeedAsync();
                }
                
                BannerImageSource = banner.FilePath;
                HasBunnerImage = true;
            }
        }
    }
}
