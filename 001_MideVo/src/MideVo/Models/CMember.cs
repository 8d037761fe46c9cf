/*
 * Holds one service member's profile as bindable properties and moves it between three shapes: the
 * member API requests and responses, the JSON it is serialized to (properties marked JsonIgnore
 * stay out of it), and the form items in Schemas. Each API method builds a new member HTTP client,
 * copies properties into its parameter object and awaits the call. It then returns the error
 * result, or copies the response back into the properties. For the form, UpdateSchemas must run
 * first to lay out the items. ConvertFromMemberToSchemas then fills them from the properties, and
 * ConvertFromSchemasToMember reads the answers back. MemberName and MemberNameKana are cached
 * concatenations that the name-overwriting methods reset to null; setting LastName or FirstName
 * directly does not reset them.
 */
using MideVo.Utilities;
using FenmeTra;
using Newtonsoft.Json;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

// サービス会員のデータクラス

namespace MideVo.Models
{
    /// <summary>
    /// The member of one service and the member API calls. Schemas holds one form item per
    /// FieldTarget value, at the index of that value (Schemas[(int)FieldTarget.Gender] is the
    /// gender item), so index 0 (UnSelected) is never a form item.
    /// </summary>
    public class CMember : BindableBase, ICMember
    {
        /// <summary>
        /// The string properties start as empty strings rather than null, so a fresh member gives
        /// an empty MemberName and sends empty strings to the API.
        /// </summary>
        private string _lastName = "";
        public string LastName { get { return _lastName; } set { SetProperty(ref _lastName, value); } }
        private string _firstName = "";
        public string FirstName { get { return _firstName; } set { SetProperty(ref _firstName, value); } }
        private string _lastKana = "";
        public string LastKana { get { return _lastKana; } set { SetProperty(ref _lastKana, value); } }
        private string _firstKana = "";
        public string FirstKana { get { return _firstKana; } set { SetProperty(ref _firstKana, value); } }
        /// <summary>
        /// Starts at the enum's zero value; ConvertFromSchemasToMember sets it from the gender
        /// item's first answer.
        /// </summary>
        private Gender _gender;
        public Gender Gender { get { return _gender; } set { SetProperty(ref _gender, value); } }
        /// <summary>
        /// BirthYear, BirthMonth and BirthDay stay 0 until set; a month-only form item updates just
        /// the first two.
        /// </summary>
        private int _birthYear;
        public int BirthYear { get { return _birthYear; } set { SetProperty(ref _birthYear, value); } }
        private int _birthMonth;
        public int BirthMonth { get { return _birthMonth; } set { SetProperty(ref _birthMonth, value); } }
        private int _birthDay;
        public int BirthDay { get { return _birthDay; } set { SetProperty(ref _birthDay, value); } }
        private string _tel = "";
        public string Tel { get { return _tel; } set { SetProperty(ref _tel, value); } }
        private string _zipCode = "";
        public string ZipCode { get { return _zipCode; } set { SetProperty(ref _zipCode, value); } }
        /// <summary>
        /// Pref is shared by the Pref and Address form items: both write it, and both read it back.
        /// </summary>
        private Pref _pref;
        public Pref Pref { get { return _pref; } set { SetProperty(ref _pref, value); } }
        private string _addr1 = "";
        public string Addr1 { get { return _addr1; } set { SetProperty(ref _addr1, value); } }
        private string _addr2 = "";
        public string Addr2 { get { return _addr2; } set { SetProperty(ref _addr2, value); } }
        private string _addr3 = "";
        public string Addr3 { get { return _addr3; } set { SetProperty(ref _addr3, value); } }
        private string _mailAddress = "";
        public string MailAddress { get { return _mailAddress; } set { SetProperty(ref _mailAddress, value); } }
        /// <summary>
        /// Sent by AddMemberAsync and EditMemberAsync, but GetMemberAsync does not fill it and
        /// CopyMemberInfoFromV1Member does not copy it.
        /// </summary>
        private string _spPassword = "";
        public string SpPassword { get { return _spPassword; } set { SetProperty(ref _spPassword, value); } }
        // 自由入力項目(GeneralPurpose1..10)、単一選択(SingleSelectionItem1..10 未回答は-1)、複数選択(MultipleItem1..10)
        private string[] _field;
        /// <summary>
        /// May be null or shorter than ten entries: every reader checks the length and treats a
        /// missing entry as "". After ConvertFromSchemasToMember it always has exactly ten.
        /// </summary>
        public string[] Field { get { return _field; } set { SetProperty(ref _field, value); } }
        private int[] _singleSel;
        /// <summary>
        /// ConvertFromMemberToSchemas treats any negative entry, not only -1, as no answer, and a
        /// missing entry the same way.
        /// </summary>
        public int[] SingleSel { get { return _singleSel; } set { SetProperty(ref _singleSel, value); } }
        private int[][] _multiSel;
        /// <summary>
        /// An inner array may be null; it is read as no answer and rewritten as an empty array by
        /// ConvertFromSchemasToMember.
        /// </summary>
        public int[][] MultiSel { get { return _multiSel; } set { SetProperty(ref _multiSel, value); } }

        /// <summary>
        /// Kept only after a successful AddMemberAsync; EditMemberAsync keeps its own response in
        /// MemberPutResFromApi.
        /// </summary>
        private CMemberPostRes _memberPostResFromApi;
        [JsonIgnore]
        public CMemberPostRes MemberPostResFromApi { get { return _memberPostResFromApi; } set { SetProperty(ref _memberPostResFromApi, value); } }
        private CMemberPutRes _memberPutResFromApi;
        [JsonIgnore]
        public CMemberPutRes MemberPutResFromApi { get { return _memberPutResFromApi; } set { SetProperty(ref _memberPutResFromApi, value); } }
        /// <summary>
        /// Built from the names on the first read; setting null rebuilds it.
        /// </summary>
        private string _memberName;
        [JsonIgnore]
        public string MemberName
        {
            get
            {
                // Only null triggers the rebuild, so a cached "" stays until something assigns
                // null. For example, LastName "A" and FirstName "B" give "AB", with no separator.
                if (_memberName == null)
                {
                    _memberName = LastName + FirstName;
                }
                return _memberName;
            }
            set { SetProperty(ref _memberName, value); }
        }
        private string _memberNameKana;
        [JsonIgnore]
        public string MemberNameKana
        {
            get
            {
                // Built the same way from the kana names, with the same null-only rebuild.
                if (_memberNameKana == null)
                {
                    _memberNameKana = LastKana + FirstKana;
                }
                return _memberNameKana;
            }
            set { SetProperty(ref _memberNameKana, value); }
        }
        /// <summary>
        /// AddMemberAsync refines only this default value into barcode or article registration. Any
        /// other mode is sent as it stands.
        /// </summary>
        private RegMode _regMode = RegMode.RegByAppKey;
        [JsonIgnore]
        public RegMode RegMode { get { return _regMode; } set { SetProperty(ref _regMode, value); } }
        private string _serviceBarcode = "";
        [JsonIgnore]
        public string ServiceBarcode { get { return _serviceBarcode; } set { SetProperty(ref _serviceBarcode, value); } }
        /// <summary>
        /// -1 until set. This id is sent by edit, get and delete, and it is serialized, unlike
        /// ArticleId.
        /// </summary>
        private int _serviceId = -1;
        public int ServiceId { get { return _serviceId; } set { SetProperty(ref _serviceId, value); } }
        /// <summary>
        /// Only a value above 0 selects article registration, so 0 and -1 both mean no article.
        /// </summary>
        private int _articleId = -1;
        [JsonIgnore]
        public int ArticleId { get { return _articleId; } set { SetProperty(ref _articleId, value); } }
        private IsEnable _isPush;
        [JsonIgnore]
        public IsEnable IsPush { get { return _isPush; } set { SetProperty(ref _isPush, value); } }
        /// <summary>
        /// Recomputed from CardBarcode on every EditMemberAsync call, so a value set beforehand is
        /// overwritten.
        /// </summary>
        private IsFromCard _isFromCard;
        [JsonIgnore]
        public IsFromCard IsFromCard { get { return _isFromCard; } set { SetProperty(ref _isFromCard, value); } }
        private string _cardBarcode = "";
        [JsonIgnore]
        public string CardBarcode { get { return _cardBarcode; } set { SetProperty(ref _cardBarcode, value); } }
        private string _pin = "";
        [JsonIgnore]
        public string Pin { get { return _pin; } set { SetProperty(ref _pin, value); } }
        /// <summary>
        /// Replaced by the MemberNumber of the add or edit response.
        /// </summary>
        private string _memberBarcode = "";
        [JsonIgnore]
        public string MemberBarcode { get { return _memberBarcode; } set { SetProperty(ref _memberBarcode, value); } }
        private ImageSource _memberBarcodeImage = "NoImageEmpty.png";
        [JsonIgnore]
        public ImageSource MemberBarcodeImage { get { return _memberBarcodeImage; } set { SetProperty(ref _memberBarcodeImage, value); } }
        private string _option1 = "";
        [JsonIgnore]
        public string Option1 { get { return _option1; } set { SetProperty(ref _option1, value); } }
        private string _option2 = "";
        [JsonIgnore]
        public string Option2 { get { return _option2; } set { SetProperty(ref _option2, value); } }

        /// <summary>
        /// Empty until UpdateSchemas fills one item per FieldTarget (an empty list also keeps a
        /// restored member from getting the items twice).
        /// </summary>
        private List<CSchema> _schemas = new List<CSchema>();
        /// <summary>
        /// After UpdateSchemas, the list index equals the item's FieldTarget value. While the list
        /// is empty, both convert methods do nothing.
        /// </summary>
        public List<CSchema> Schemas { get { return _schemas; } set { SetProperty(ref _schemas, value); } }

        // コンストラクタ
        public CMember()
        {
        }

        //---------------------------
        // 会員API
        //---------------------------
        /// <summary>
        /// 会員登録 (POST /c/Member/). Without a migration mode, a scanned service barcode registers
        /// by barcode and an article id by article.
        /// </summary>
        public async Task<Result> AddMemberAsync()
        {
            // Each call uses its own client, so nothing carries over between requests.
            var http = new CfHttpClientMember();
            var p = http.ParameterPost;
            // Only the request's mode is refined; the member's own RegMode is left as it was. A
            // barcode wins over an article id: with barcode "X" and ArticleId 5 the request says
            // RegByBarcode.
            p.RegMode = RegMode;
            if (RegMode == RegMode.RegByAppKey && !string.IsNullOrEmpty(ServiceBarcode))
            {
                p.RegMode = RegMode.RegByBarcode;
            }
            else if (RegMode == RegMode.RegByAppKey && ArticleId > 0)
            {
                p.RegMode = RegMode.RegByArticleId;
            }
            // A null barcode goes out as "".
            p.ServiceBarcode = ServiceBarcode ?? "";
            p.ArticleId = ArticleId;
            p.IsPush = IsPush;
            p.LastName = LastName;
            p.FirstName = FirstName;
            p.LastKana = LastKana;
            p.FirstKana = FirstKana;
            p.Gender = Gender;
            p.BirthYear = BirthYear;
            p.BirthMonth = BirthMonth;
            p.BirthDay = BirthDay;
            p.Tel = Tel;
            p.ZipCode = ZipCode;
            p.Pref = Pref;
            p.Addr1 = Addr1;
            p.Addr2 = Addr2;
            p.Addr3 = Addr3;
            p.MailAddress = MailAddress;
            p.SpPassword = SpPassword;
            p.Field = Field;
            p.SingleSel = SingleSel;
            p.MultiSel = MultiSel;
            p.Option1 = Option1;
            p.Option2 = Option2;
            // ConfigureAwait(false) lets the code after the await run off the captured context.
            // The property changes below therefore raise PropertyChanged on that thread.
            var res = await http.Add().ConfigureAwait(false);
            // Errors are recognised by the runtime type name, and their result code is returned as
            // is. Every other response is cast to the POST response type.
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }
            MemberPostResFromApi = (CMemberPostRes)res;
            // The member number from the server becomes the member barcode.
            MemberBarcode = MemberPostResFromApi.MemberNumber;
            return Result.Success;
        }

        /// <summary>
        /// 会員情報更新 (PUT /c/Member/). A card barcode from the scan makes it a move from that card.
        /// </summary>
        public async Task<Result> EditMemberAsync()
        {
            var http = new CfHttpClientMember();
            var p = http.ParameterPut;
            p.ServiceId = ServiceId;
            // A null or empty CardBarcode means NormalUpdate and anything else means FromCard. The
            // value is stored on the member as well as sent.
            IsFromCard = string.IsNullOrEmpty(CardBarcode) ? IsFromCard.NormalUpdate : IsFromCard.FromCard;
            p.IsFromCard = IsFromCard;
            // Null card barcode and PIN go out as "".
            p.CardBarcode = CardBarcode ?? "";
            p.Pin = Pin ?? "";
            p.LastName = LastName;
            p.FirstName = FirstName;
            p.LastKana = LastKana;
            p.FirstKana = FirstKana;
            p.Gender = Gender;
            p.BirthYear = BirthYear;
            p.BirthMonth = BirthMonth;
            p.BirthDay = BirthDay;
            p.Tel = Tel;
            p.ZipCode = ZipCode;
            p.Pref = Pref;
            p.Addr1 = Addr1;
            p.Addr2 = Addr2;
            p.Addr3 = Addr3;
            p.MailAddress = MailAddress;
            p.SpPassword = SpPassword;
            p.Field = Field;
            p.SingleSel = SingleSel;
            p.MultiSel = MultiSel;
            // Same error check and error result handling as AddMemberAsync.
            var res = await http.Edit().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }
            // The member barcode is replaced by the number in the PUT response.
            MemberPutResFromApi = (CMemberPutRes)res;
            MemberBarcode = MemberPutResFromApi.MemberNumber;
            return Result.Success;
        }

        /// <summary>
        /// 会員退会 (DELETE /c/Member/)
        /// </summary>
        public async Task<Result> DeleteMemberAsync()
        {
            var http = new CfHttpClientMember();
            // The service id is the only parameter set for delete; no properties change
            // afterwards.
            http.ParameterGetDelete.ServiceId = ServiceId;
            var res = await http.Delete().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }
            return Result.Success;
        }

        /// <summary>
        /// 会員情報取得 (GET /c/Member/). Callers block on .Result, so nothing here waits for the
        /// calling thread.
        /// </summary>
        public async Task<Result> GetMemberAsync()
        {
            var http = new CfHttpClientMember();
            http.ParameterGetDelete.ServiceId = ServiceId;
            // Same ConfigureAwait(false) and error handling as the other member calls.
            var res = await http.Get().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }
            // Copies the profile, ZipCode and the three answer arrays. SpPassword, RegMode and the
            // barcodes are left untouched.
            var json = (CMemberGetRes)res;
            LastName = json.LastName;
            FirstName = json.FirstName;
            LastKana = json.LastKana;
            FirstKana = json.FirstKana;
            Gender = json.Gender;
            BirthYear = json.BirthYear;
            BirthMonth = json.BirthMonth;
            BirthDay = json.BirthDay;
            Tel = json.Tel;
            ZipCode = json.ZipCode;
            Pref = json.Pref;
            Addr1 = json.Addr1;
            Addr2 = json.Addr2;
            Addr3 = json.Addr3;
            MailAddress = json.MailAddress;
            Field = json.Field;
            SingleSel = json.SingleSel;
            MultiSel = json.MultiSel;
            // Null forces MemberName and MemberNameKana to be rebuilt from the names just received
            // on their next read.
            MemberName = null;
            MemberNameKana = null;
            return Result.Success;
        }

        //---------------------------
        // 入会フォーム
        //---------------------------
        /// <summary>
        /// Rebuilds one item per FieldTarget from the service's form items. The answers entered so
        /// far are kept; CSchema.UpdateSchemaInfo copies everything else.
        /// </summary>
        public void UpdateSchemas(ObservableCollection<CSchema> schemas)
        {
            // FieldTarget has aliases (A01..A10), so the items are made by value, not by name.
            var newSchemas = new List<CSchema>();
            // The list gets the highest value plus one items, index 0 through that value, so every
            // cast FieldTarget is a valid index.
            int maxFieldTarget = Enum.GetValues(typeof(FieldTarget)).Cast<int>().Max();
            for (int i = 0; i <= maxFieldTarget; i++)
            {
                newSchemas.Add(new CSchema() { FieldTarget = (FieldTarget)i });
            }
            // Moves the answers from the old list into the slot of the same FieldTarget, so a
            // rebuild keeps what was entered. All other CSchema state comes only from the new
            // items.
            foreach (CSchema old in Schemas)
            {
                CSchema schema = newSchemas[(int)old.FieldTarget];
                schema.Answers = old.Answers;
                schema.AnswersText = old.AnswersText;
                schema.AnswerText0 = old.AnswerText0;
                schema.AnswerText1 = old.AnswerText1;
                schema.AnswerText2 = old.AnswerText2;
                schema.AnswerText3 = old.AnswerText3;
            }
            // The server's item at position i fills the slot of its FieldTarget, and i is passed
            // along. Slots no item names stay as new items, holding their FieldTarget and any kept
            // answers.
            for (int i = 0; i < schemas.Count; i++)
            {
                newSchemas[(int)schemas[i].FieldTarget].UpdateSchemaInfo(i, schemas[i]);
            }
            // The list is swapped in one assignment, so bindings see a single change.
            Schemas = newSchemas;
        }

        /// <summary>
        /// Writes the member's data into the form items. Name: AnswerText0..3 = last, first, last
        /// kana, first kana. Gender and single choices: Answers[0] (the choice index). Birth:
        /// Answers = {year, month, day}. Pref: Answers[0] = Pref. Address: the pref in AnswerText0,
        /// Addr1..3 in AnswerText1..3.
        /// </summary>
        public void ConvertFromMemberToSchemas()
        {
            // Walks every slot, including those not on the service's form, so they hold the
            // member's values too.
            foreach (CSchema schema in Schemas)
            {
                int n = (int)schema.FieldTarget;
                switch (schema.FieldTarget)
                {
                    case FieldTarget.Name:
                        schema.AnswerText0 = LastName;
                        schema.AnswerText1 = FirstName;
                        schema.AnswerText2 = LastKana;
                        schema.AnswerText3 = FirstKana;
                        break;
                    case FieldTarget.Gender:
                        // The Gender value itself is used as the choice index, followed by
                        // UpdateAnswerstext, as for the other choice items.
                        schema.Answers = new List<int> { (int)Gender };
                        schema.UpdateAnswerstext();
                        break;
                    // Both date items get all three values; the reverse conversion reads two
                    // values for the month item and three for the full date.
                    case FieldTarget.BirthMonth:
                    case FieldTarget.Birthday:
                        schema.UpdateAnswersWithDateYMD(BirthYear, BirthMonth, BirthDay);
                        break;
                    case FieldTarget.Pref:
                        schema.Answers = new List<int> { (int)Pref };
                        schema.AnswerText0 = Pref.DisplayName();
                        break;
                    // The address item also carries the pref, as a choice index and as display
                    // text, so the Pref and Address items show the same value.
                    case FieldTarget.Address:
                        schema.Answers = new List<int> { (int)Pref };
                        schema.AnswerText0 = Pref.DisplayName();
                        schema.AnswerText1 = Addr1;
                        schema.AnswerText2 = Addr2;
                        schema.AnswerText3 = Addr3;
                        break;
                    case FieldTarget.Tel:
                        schema.AnswerText0 = Tel;
                        break;
                    case FieldTarget.MailAddress:
                        schema.AnswerText0 = MailAddress;
                        break;
                    default:
                        // The offset from the first item of the range picks the array entry. For
                        // example, GeneralPurpose3 gives i = 2 and Field[2]; a missing entry gives
                        // "".
                        if (FieldTarget.GeneralPurpose1 <= schema.FieldTarget && schema.FieldTarget <= FieldTarget.GeneralPurpose10)
                        {
                            int i = n - (int)FieldTarget.GeneralPurpose1;
                            schema.AnswerText0 = (Field != null && i < Field.Length) ? Field[i] : "";
                        }
                        else if (FieldTarget.SingleSelectionItem1 <= schema.FieldTarget && schema.FieldTarget <= FieldTarget.SingleSelectionItem10)
                        {
                            int i = n - (int)FieldTarget.SingleSelectionItem1;
                            // For example, SingleSel[0] = -1, or a SingleSel too short, leaves
                            // SingleSelectionItem1 with an empty Answers list.
                            bool hasAnswer = SingleSel != null && i < SingleSel.Length && SingleSel[i] >= 0;
                            schema.Answers = hasAnswer ? new List<int> { SingleSel[i] } : new List<int>();
                            schema.UpdateAnswerstext();
                        }
                        else if (FieldTarget.MultipleItem1 <= schema.FieldTarget && schema.FieldTarget <= FieldTarget.MultipleItem10)
                        {
                            int i = n - (int)FieldTarget.MultipleItem1;
                            bool hasAnswer = MultiSel != null && i < MultiSel.Length && MultiSel[i] != null;
                            // ToList makes a new list, so editing the answers does not change the
                            // MultiSel array.
                            schema.Answers = hasAnswer ? MultiSel[i].ToList() : new List<int>();
                            schema.UpdateAnswerstext();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The reverse of ConvertFromMemberToSchemas, for the items the service's form has (those
        /// with a title); the other fields keep what the member holds.
        /// </summary>
        public void ConvertFromSchemasToMember()
        {
            // Starts from the current arrays, padded or cut to exactly ten entries, so answers for
            // items not on the form survive. For example, a Field of length 3 yields entries 3 to
            // 9 as "". The inner MultiSel arrays are the same objects, not copies.
            var field = new string[10];
            var singleSel = new int[10];
            var multiSel = new int[10][];
            for (int i = 0; i < 10; i++)
            {
                field[i] = (Field != null && i < Field.Length) ? Field[i] : "";
                singleSel[i] = (SingleSel != null && i < SingleSel.Length) ? SingleSel[i] : -1;
                multiSel[i] = (MultiSel != null && i < MultiSel.Length && MultiSel[i] != null) ? MultiSel[i] : new int[0];
            }
            foreach (CSchema schema in Schemas)
            {
                if (schema.FieldTitle == null)
                {
                    continue;
                }
                int n = (int)schema.FieldTarget;
                switch (schema.FieldTarget)
                {
                    case FieldTarget.Name:
                        LastName = schema.AnswerText0;
                        FirstName = schema.AnswerText1;
                        LastKana = schema.AnswerText2;
                        FirstKana = schema.AnswerText3;
                        break;
                    case FieldTarget.Gender:
                        // No answer, or an answer of 0 or below, becomes Gender.Unknown; a
                        // positive answer is cast to Gender.
                        Gender = schema.Answers.Count > 0 && schema.Answers[0] > 0 ? (Gender)schema.Answers[0] : Gender.Unknown;
                        break;
                    case FieldTarget.BirthMonth:
                        // Sets year and month only, so BirthDay keeps its old value.
                        if (schema.Answers.Count >= 2)
                        {
                            BirthYear = schema.Answers[0];
                            BirthMonth = schema.Answers[1];
                        }
                        break;
                    case FieldTarget.Birthday:
                        // With fewer than three answers, all three birth fields stay unchanged.
                        if (schema.Answers.Count >= 3)
                        {
                            BirthYear = schema.Answers[0];
                            BirthMonth = schema.Answers[1];
                            BirthDay = schema.Answers[2];
                        }
                        break;
                    case FieldTarget.Pref:
                        if (schema.Answers.Count > 0)
                        {
                            Pref = (Pref)schema.Answers[0];
                        }
                        break;
                    case FieldTarget.Address:
                        // If both the Pref and Address items are on the form, the one later in
                        // Schemas decides Pref. That is the one with the higher FieldTarget value.
                        if (schema.Answers.Count > 0)
                        {
                            Pref = (Pref)schema.Answers[0];
                        }
                        // AnswerText0 holds only the displayed pref and is not read back. ZipCode
                        // is never set from the form.
                        Addr1 = schema.AnswerText1;
                        Addr2 = schema.AnswerText2;
                        Addr3 = schema.AnswerText3;
                        break;
                    case FieldTarget.Tel:
                        Tel = schema.AnswerText0;
                        break;
                    case FieldTarget.MailAddress:
                        MailAddress = schema.AnswerText0;
                        break;
                    default:
                        if (FieldTarget.GeneralPurpose1 <= schema.FieldTarget && schema.FieldTarget <= FieldTarget.GeneralPurpose10)
                        {
                            field[n - (int)FieldTarget.GeneralPurpose1] = schema.AnswerText0;
                        }
                        else if (FieldTarget.SingleSelectionItem1 <= schema.FieldTarget && schema.FieldTarget <= FieldTarget.SingleSelectionItem10)
                        {
                            // An empty answer list stores -1.
                            singleSel[n - (int)FieldTarget.SingleSelectionItem1] = schema.Answers.Count > 0 ? schema.Answers[0] : -1;
                        }
                        else if (FieldTarget.MultipleItem1 <= schema.FieldTarget && schema.FieldTarget <= FieldTarget.MultipleItem10)
                        {
                            // ToArray copies the answers, so later edits to the item do not reach
                            // MultiSel.
                            multiSel[n - (int)FieldTarget.MultipleItem1] = schema.Answers.ToArray();
                        }
                        break;
                }
            }
            // Assigned only after the loop, so the properties change once each.
            Field = field;
            SingleSel = singleSel;
            MultiSel = multiSel;
            // Resets the name caches, since the names may have come from the form.
            MemberName = null;
            MemberNameKana = null;
        }

        /// <summary>
        /// Takes the profile of the V1 account and how it is migrated (RegMode, Option1/2).
        /// </summary>
        public void CopyMemberInfoFromV1Member(CMember v1Member)
        {
            // Copies the profile and contact fields only. The answer arrays, SpPassword, ServiceId
            // and the barcodes keep this member's values.
            LastName = v1Member.LastName;
            FirstName = v1Member.FirstName;
            LastKana = v1Member.LastKana;
            FirstKana = v1Member.FirstKana;
            Gender = v1Member.Gender;
            BirthYear = v1Member.BirthYear;
            BirthMonth = v1Member.BirthMonth;
            BirthDay = v1Member.BirthDay;
            Tel = v1Member.Tel;
            ZipCode = v1Member.ZipCode;
            Pref = v1Member.Pref;
            Addr1 = v1Member.Addr1;
            Addr2 = v1Member.Addr2;
            Addr3 = v1Member.Addr3;
            MailAddress = v1Member.MailAddress;
            // Taking RegMode means a mode other than RegByAppKey is sent unchanged by the next
            // AddMemberAsync.
            RegMode = v1Member.RegMode;
            Option1 = v1Member.Option1;
            Option2 = v1Member.Option2;
            // Resets the name caches, since the names were just copied.
            MemberName = null;
            MemberNameKana = null;
        }
    }
}
