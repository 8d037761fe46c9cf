/*
 * Request and response shapes for the app's coupon, popup, blog, barcode, account,
 * purchase-history and goods calls, kept as plain get/set properties with no logic of their own.
 * Most parameter classes start with AppVersion and OsVersion and mark their must-have inputs with
 * DataAnnotations Required, while no class named with a Res suffix carries a Required mark. List
 * requests page either by a LastKey string that the matching response also returns, or by page
 * numbers. The attributes act only when a validator or serializer reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// Public coupon query: the only coupon request that takes a position instead of a ServiceId.
	/// </summary>
	public class CPublicCouponsGetParam
	{
		[Required] public string		AppVersion { get; set; }
		[Required] public string		OsVersion { get; set; }
		/// <summary>
		/// Required on a double, like on the ints in this file, can never fail under the
		/// DataAnnotations validator, because a non-nullable value is never null; an omitted
		/// Latitude stays 0.0 rather than being rejected.
		/// </summary>
		[Required] public double		Latitude { get; set; }
		[Required] public double		Longitude { get; set; }
		[Required] public int			ArticleTargetType { get; set; }
		[Required] public int			Count { get; set; }
		/// <summary>
		/// LastKey is the one optional input here; CPublicCouponsGetRes returns a LastKey string of
		/// the same type, so one response's value can be sent back in the following request.
		/// </summary>
		public string LastKey { get; set; }
	}

	public class CPublicCouponsGetRes
	{
		public string	LastKey { get; set; }
		/// <summary>
		/// CPublicArticleRes is a separate element type from the CArticleRes list in
		/// CCouponsGetRes, so the two article lists are not interchangeable.
		/// </summary>
		public List<CPublicArticleRes>	Articles { get; set; }
	}

	public class CCouponsGetParam
	{
		[Required] public string	AppVersion	{ get; set; }
		[Required] public string	OsVersion	{ get; set; }
		[Required] public int		ServiceId	{ get; set; }
		/// <summary>
		/// IsFollowOnly is an int flag rather than a bool, so any integer passes binding; the
		/// allowed values are not fixed here.
		/// </summary>
		[Required] public int		IsFollowOnly	{ get; set; }
		[Required] public int		Count		{ get; set; }
		public string LastKey { get; set; }
	}
	
	public class CCouponsGetRes
	{
		public string	LastKey { get; set; }
		public List<CArticleRes>	Articles { get; set; }
	}
	
	public class CCouponsPutParam
	{
		[Required] public string	AppVersion	{ get; set; }
		[Required] public string	OsVersion	{ get; set; }
		[Required] public int		ServiceId	{ get; set; }
		/// <summary>
		/// ArticleId lacks Required while its neighbours have it, so a request without it still
		/// validates and carries 0.
		/// </summary>
		public int					ArticleId	{ get; set; }
		[Required] public int		IsTentative	{ get; set; }
	}

	public class CCouponsPutRes
	{
		/// <summary>
		/// AcceptTime is a non-nullable DateTime, so a response always holds a value,
		/// DateTime.MinValue when never set.
		/// </summary>
		public DateTime	AcceptTime { get; set; }
	}

	public class CCouponUsesGetParam
	{
		[Required] public string		AppVersion	{ get; set; }
		[Required] public string		OsVersion	{ get; set; }
		[Required] public int			ServiceId	{ get; set; }
	}

	public class CCouponUsesGetRes
	{
		/// <summary>
		/// Each entry pairs an ArticleId with an AcceptTime, the same time type that CCouponsPutRes
		/// returns.
		/// </summary>
		public List<CCouponUseRes>	CouponUses { get; set; }
	}
	
	public class CCouponUseRes
	{
		public int			ArticleId    { get; set; }
		public DateTime		AcceptTime { get; set; }
	}

	public class CPopupGetParam
	{
		[Required] public string	AppVersion	{ get; set; }
		[Required] public string	OsVersion	{ get; set; }
		[Required] public int		ServiceId	{ get; set; }
	}

	public class CPopupGetRes
	{
		public int		ArticleId	{ get; set; }
		/// <summary>
		/// Expire is non-nullable, unlike the blog PostAt fields, so an unset popup expiry holds
		/// DateTime.MinValue.
		/// </summary>
		public DateTime			Expire	{ get; set; }
		public string	PopupTapUri { get; set; }
		public int PopupCount { get; set; }
		public string	PopupImage { get; set; }
	}

	public class CBlogsGetParam
	{
		[Required] public string	AppVersion	{ get; set; }
		[Required] public string	OsVersion	{ get; set; }
		[Required] public int		ServiceId	{ get; set; }
		[Required] public int		BlogArticleClass	{ get; set; }
		/// <summary>
		/// Theme names go in as a string array, while each article in CBlogArticleRes and
		/// CBlogGetIdRes carries one theme name as a plain string; being unmarked, the array may be
		/// null or empty.
		/// </summary>
		public string[]				BlogArticleThemeName	{ get; set; }
		[Required] public int		Count	{ get; set; }
		public string LastKey { get; set; }
	}

	public class CBlogsGetRes
	{
		public string	LastKey { get; set; }
		public List<CBlogArticleRes>	Articles { get; set;}
	}
	
	public class CBlogArticleRes
	{
		public int		BlogArticleId { get; set; }
		public string	BlogArticleTitle { get; set; }
		public string	EyeCatchUrl { get; set; }
		/// <summary>
		/// PostAt is nullable, so an article with no posting time stays null rather than taking a
		/// default date.
		/// </summary>
		public DateTime?	PostAt { get; set; }
		public BlogArticleClass	BlogArticleClass { get; set; }
		public string	BlogArticleThemeName { get; set; }
		public int		ShopId { get; set; }
		public string	ShopName { get; set; }
	}

	public class CBlogsGetIdParam
	{
		[Required] public string	AppVersion	{ get; set; }
		[Required] public string	OsVersion	{ get; set; }
		[Required] public int		ServiceId	{ get; set; }
		/// <summary>
		/// BlogArticleId is not Required, so the selector defaults to 0 when left out.
		/// </summary>
		public int					BlogArticleId { get; set; }
	}

	/// <summary>
	/// Detail form of one blog article: the fields of CBlogArticleRes plus BlogArticleUrl and Body.
	/// </summary>
	public class CBlogGetIdRes
	{
		public int		BlogArticleId { get; set; }
		public string	BlogArticleUrl { get; set; }
		public string	BlogArticleTitle { get; set; }
		public string	EyeCatchUrl { get; set; }
		public string	Body { get; set; }
		public DateTime?	PostAt { get; set; }
		public BlogArticleClass	BlogArticleClass { get; set; }
		public int		ShopId { get; set; }
		public string	ShopName { get; set; }
		public string	BlogArticleThemeName { get; set; }
	}
	
	public class CBarcodePostParam
	{
		[Required] public string	AppVersion	{ get; set; }
		[Required] public string	OsVersion	{ get; set; }
		[Required] public int		ServiceId	{ get; set; }
		[Required] public int		ArticleId	{ get; set; }
	}

	public class CBarcodePostRes
	{
		public string Barcode { get; set; }
	}

	public class CNowDateTimeGetParam
	{
		[Required] public string	AppVersion { get; set; }
		[Required] public string	OsVersion { get; set; }
	}

	public class CNowDateTimeGetRes
	{
		public DateTime	Now { get; set; }
	}
	
	public class CUserNumberPinPostParam
	{
		[Required] public string	AppVersion { get; set; }
		[Required] public string	OsVersion { get; set; }
		[Required] public string	MailAddress { get; set; }
	}

	public class CUserNumberPinPostRes
	{
		public string 	PasswordResetCode { get; set; }
	}

	/// <summary>
	/// Only OkV1MemberType is marked Required; which of CardNumber, MailAddress, Password, CardKey
	/// and CardSecret must be filled is not enforced by attributes here.
	/// </summary>
	public class COkV1AuthPostParam
	{
		[Required] public string 	AppVersion { get; set; }
		[Required] public string 	OsVersion { get; set; }
		[Required] public OkV1MemberType 	OkV1MemberType { get; set; }
		public string 	CardNumber { get; set; }
		public string 	MailAddress { get; set; }
		public string 	Password { get; set; }
		public string 	CardKey { get; set; }
		public string 	CardSecret { get; set; }
	}

	public class COkV1AuthPostRes
	{
		public string 	LastName { get; set; }
		public string 	FirstName { get; set; }
		public string 	LastKana { get; set; }
		public string 	FirstKana { get; set; }
		public Gender 	Gender { get; set; }
		/// <summary>
		/// The birth date comes as three separate ints rather than one DateTime, so no calendar
		/// check applies to the combination, and all three are 0 when unset.
		/// </summary>
		public int 		BirthYear { get; set; }
		public int 		BirthMonth { get; set; }
		public int 		BirthDay { get; set; }
		public string 	Tel { get; set; }
		public string 	ZipCode { get; set; }
		public Pref 	Pref { get; set; }
		public string 	Addr1 { get; set; }
		public string 	Addr2 { get; set; }
		public string 	Addr3 { get; set; }
		public string 	MailAddress { get; set; }
	}

	public class COkV1ResetPostParam
	{
		[Required] public string 	AppVersion { get; set; }
		[Required] public string 	OsVersion { get; set; }
		[Required] public OkV1MemberType 	OkV1MemberType { get; set; }
		[Required] public string 	MailAddress { get; set; }
	}

	public class COkV1ResetPostRes
	{
		public string 	PasswordResetCode { get; set; }
	}

	public class CPushPutParam
	{
		[Required] public string 	AppVersion { get; set; }
		[Required] public string 	OsVersion { get; set; }
		[Required] public int		ServiceId { get; set; }
		[Required] public IsEnable	IsPush { get; set; }
	}

	/// <summary>
	/// V1CardKey is an int here while CardKey in COkV1AuthPostParam is a string, so values cannot
	/// move between the two without conversion.
	/// </summary>
	public class CAccessTokenV1PostParam
	{
		[Required] public string	AppVersion { get; set; }
		[Required] public string	OsVersion { get; set; }
		[Required] public int		V1CardKey { get; set; }
		[Required] public string	V1CardSecret { get; set; }
		public string				MailAddress { get; set; }
		public string				V1Password { get; set; }
		/// <summary>
		/// AuthMode is the only nullable int among the parameter classes, so "not given" (null)
		/// stays distinct from 0.
		/// </summary>
		public int?					AuthMode { get; set; }
	}

	public class CAccessTokenV1PostRes
	{
		public string	UserNumber { get; set; }
		public string	Pin { get; set; }
		public string	AccessToken { get; set; }
		public string	MailAddress { get; set; }
	}

	public class CDorrenorPurchaseHistoryParam
	{
		[Required] public string 	AppVersion { get; set; }
		[Required] public string 	OsVersion { get; set; }
		/// <summary>
		/// DefaultValueAttribute only records 50 and does not assign it; the property starts at 0
		/// unless a serializer set to populate defaults reads the attribute, so both 0 and 50 are
		/// possible.
		/// </summary>
		[DefaultValue(50)] public int			ListPerPage { get; set; }
		/// <summary>
		/// This history pages by number, with NextPage in the responses, rather than by a LastKey
		/// string as the coupon and blog lists do.
		/// </summary>
		[DefaultValue(0)] public int			Page { get; set; }
	}

	public class CDorrenorPurchaseHistoryShopRes
	{
		public int					ListPerPage { get; set; }
		public int					NextPage { get; set; }
		public List<CDorrenorPurchase>	Purchases { get; set; }
	}

	public class CDorrenorPurchase
	{
		/// <summary>
		/// SrcKeys appears as a plain string on both the purchase and each of its details.
		/// </summary>
		public string					SrcKeys { get; set; }
		public string					ShopName { get; set; }
		public DateTime					PurcheseAt { get; set; }
		public int						TrnMode { get; set; }
		public string					Receipt { get; set; }
		/// <summary>
		/// Money amounts are whole ints while ItemMeter in the detail is a double, so fractional
		/// lengths are kept but fractional amounts are not.
		/// </summary>
		public int						ItemTotal { get; set; }
		public int						Reduction { get; set; }
		public int						AmountWotax { get; set; }
		public int						AmountIntax { get; set; }
		public int						UsePoint { get; set; }
		public int						AmountPay { get; set; }
		public List<CDorrenorPurchaseDetail>	PurchaseDetails { get; set; }
	}

	public class CDorrenorPurchaseDetail
	{
		public string 	SrcKeys { get; set; }
		public int		DetailNumber { get; set; }
		public string	ItemCode { get; set; }
		public string	ItemName { get; set; }
		public string	MakerColor { get; set; }
		public string	MakerSize { get; set; }
		public int		ItemCount { get; set; }
		public double	ItemMeter { get; set; }
		public int		DetailWotax { get; set; }
	}

	/// <summary>
	/// EC history reuses DorrenorECSalesList directly, the same element type
	/// DorrenorECBeingPurchaseAPIRes holds in sales_list, so rows can pass from one list to the
	/// other without mapping.
	/// </summary>
	public class CDorrenorPurchaseHistoryECRes
	{
		public int					ListPerPage { get; set; }
		public int					NextPage { get; set; }
		public List<DorrenorECSalesList>	ECSalesList { get; set; }
	}

	/// <summary>
	/// The lowercase result, message and sales_list names bind to keys spelled the same way under a
	/// name-matching serializer; EcBeingApiRes uses the same result and message pair plus status.
	/// </summary>
	public class DorrenorECBeingPurchaseAPIRes
	{
		public int						result { get; set; }
		public string					message { get; set; }
		public List<DorrenorECSalesList>		sales_list { get; set; }
	}

	public class DorrenorECSalesList
	{
		/// <summary>
		/// The Display names are the Japanese field labels shown by validation messages and
		/// generated UI; the MaxLength limits take effect only when a validator or data layer
		/// checks them.
		/// </summary>
		[Display(Name = "オーダーID")]
		[MaxLength(30)]
		public string order_id { get; set; }
		[Display(Name = "会員番号3")]
		[MaxLength(16)]
		public string customer3 { get; set; }
		[Display(Name = "注文日")]
		public DateTime order_dt { get; set; }
		[Display(Name = "注文確認日")]
		public DateTime? verify_dt { get; set; }
		[Display(Name = "出荷指示日")]
		public DateTime? rship_dt { get; set; }
		[Display(Name = "出荷日")]
		public DateTime? ship_dt { get; set; }
		[Display(Name = "キャンセル日")]
		public DateTime? cancel_dt { get; set; }
		[Display(Name = "返品日")]
		public DateTime? return_dt { get; set; }
		[Display(Name = "商品金額合計")]
		public int subtotal { get; set; }
		[Display(Name = "送料")]
		public int postage { get; set; }
		[Display(Name = "手数料")]
		public int charge { get; set; }
		[Display(Name = "クーポン値引き額")]
		public int coupon_discount { get; set; }
		[Display(Name = "ポイント使用(値引き)")]
		public int point_out { get; set; }
		[Display(Name = "キャンペーン値引き額")]
		public int promotion_discount { get; set; }
		[Display(Name = "注文金額合計")]
		public int total { get; set; }
		/// <summary>
		/// method, store_acceptance, acceptance_status and length_multiply_qty are one-character
		/// codes kept as strings with MaxLength(1); their code values are not listed here.
		/// </summary>
		[Display(Name = "支払方法")]
		[MaxLength(1)]
		public string method { get; set; }
		[Display(Name = "配送希望時間帯")]
		[MaxLength(2)]
		public string time_spec { get; set; }
		[Display(Name = "注文コメント")]
		[MaxLength(800)]
		public string comment { get; set; }
		[Display(Name = "文字列1")]
		[MaxLength(400)]
		public string string1 { get; set; }
		[Display(Name = "文字列2")]
		[MaxLength(400)]
		public string string2 { get; set; }
		[Display(Name = "文字列3")]
		[MaxLength(400)]
		public string string3 { get; set; }
		[Display(Name = "文字列4")]
		[MaxLength(400)]
		public string string4 { get; set; }
		[Display(Name = "店舗受取フラグ")]
		[MaxLength(1)]
		public string store_acceptance { get; set; }
		[Display(Name = "受取状態")]
		[MaxLength(1)]
		public string acceptance_status { get; set; }
		[Display(Name = "店舗到着日")]
		public DateTime? store_arrival_dt { get; set; }
		[Display(Name = "受渡し日")]
		public DateTime? store_delivery_dt { get; set; }
		/// <summary>
		/// detail is an array, not a List like the other collections in this file, and may be null
		/// when absent.
		/// </summary>
		[Display(Name = "注文詳細")]
		public DorrenorECSalesListDetail[] detail { get; set; }

	}

	public class DorrenorECSalesListDetail
	{
		[Display(Name = "商品コード")]
		[MaxLength(30)]
		public string goods { get; set; }
		[Display(Name = "商品名")]
		[MaxLength(256)]
		public string name { get; set; }
		[Display(Name = "サイズ")]
		[MaxLength(80)]
		public string variation_name1 { get; set; }
		[Display(Name = "カラー")]
		[MaxLength(80)]
		public string variation_name2 { get; set; }
		[Display(Name = "数量")]
		public int qty { get; set; }
		/// <summary>
		/// Length is carried twice, as a double in metres and an int in centimetres; nothing in
		/// this class keeps the two consistent.
		/// </summary>
		[Display(Name = "長さ(メートル)")]
		public double length_m { get; set; }
		[Display(Name = "長さ(センチメートル)")]
		public int length_cm { get; set; }
		[Display(Name = "c")]
		public int input_qty { get; set; }
		[Display(Name = "長さ×数量フラグ")]
		[MaxLength(1)]
		public string length_multiply_qty { get; set; }
		[Display(Name = "価格")]
		public int price { get; set; }
		[Display(Name = "合計")]
		public int amt { get; set; }
		[Display(Name = "商品詳細URL")]
		[MaxLength(500)]
		public string goods_path { get; set; }
	}

	public class COtherAppPostParam
	{
		[Required] public string 	AppVersion { get; set; }
		[Required] public string 	OsVersion { get; set; }
		[Required] public string 	OtherAccessToken { get; set; }
	}

	public class CMemberMigrationPostParam
	{
		[Required] public string 	AppVersion { get; set; }
		[Required] public string 	OsVersion { get; set; }
		[Required] public string 	MemberNumber { get; set; }
	}

	public class CMemberMigrationPostRes
	{
		public int		ServiceId { get; set; }
	}

	public class CUserGetParam
	{
		[Required] public string	AppVersion { get; set; }
		[Required] public string	OsVersion { get; set; }
	}

	public class CUserGetRes
	{
		/// <summary>
		/// UserId is the only long id in the file; ServiceId, ArticleId, ShopId and BlogArticleId
		/// are ints.
		/// </summary>
		public long 			UserId { get; set; }
		public string			V1CardSecret { get; set; }
		public string			MemberBarcode { get; set; }
		public string			V1Password { get; set; }
		public string			V1ProvisionalPassword { get; set; }
		public string			V1ProvisionalPasswordAuthKey { get; set; }
		public DateTime?		V1ProvisionalPasswordAuthTime { get; set; }
		public IsV1MailAuthenticated	V1MailAuthenticationFlag { get; set; }
		public string			V1MailAuthenticationKey	{ get; set; }
		public DateTime?			V1MailAuthenticationTime { get; set; }
		public Gender			V1Gender { get; set; }
		public int				V1BirthYear { get; set; }
		public int				V1BirthMonth { get; set; }
		public Pref				V1Prefcode { get; set; }
	}

	public class CV1ArticleImageParam
	{
		[Required] public string	AppVersion { get; set; }
		[Required] public string	OsVersion { get; set; }
		[Required] public int		ServiceId { get; set; }
	}
	
	public class CV1ArticleImageRes
	{
		public string ImageName { get; set; }
	}
	
	public class CV1ProvisionalPasswordParam
	{
		[Required] public string	AppVersion { get; set; }
		[Required] public string	OsVersion { get; set; }
		[Required] public string	MailAddress { get; set; }
	}
	
	public class CV1ProvisionalPasswordRes
	{
		public int		ResultCode { get; set; }
	}

	public class CV1SetMailAddressParam
	{
		[Required] public string	AppVersion { get; set; }
		[Required] public string	OsVersion { get; set; }
		public string				MailAddress { get; set; }
		public string				CurrentPassword { get; set; }
		public string				NewPassword { get; set; }
	}

	public class CV1SetMailAddressRes
	{
		public int		ResultCode { get; set; }
	}

	public class V1SendOpinionParam
	{
		[Required] public string	AppVersion { get; set; }
		[Required] public string	OsVersion { get; set; }
		[Required] public int		ServiceId { get; set; }
		[Required] public string	Message { get; set; }
	}

	public class V1SendOpinionRes
	{
		public int		ResultCode { get; set; }
	}

	public class CV1ArticlesParam
	{
		[Required] public string	AppVersion { get; set; }
		[Required] public string	OsVersion { get; set; }
	}

	public class CV1ArticlesRes
	{
		public List<V1ArticleDetail>	V1ArticleDetails { get; set; }
	}

	public class V1ArticleDetail
	{
		public int			ArticleId { get; set; }
		public int			ServiceId { get; set; }
		public DateTime		ReleseAt { get; set; }
		public DateTime		Expire { get; set; }
		public int			V1DispType { get; set; }
		public string		Title { get; set; }
		public string		V1Message1 { get; set; }
		public string		V1Image { get; set; }
		public string		V1Message2 { get; set; }
		public string		V1Usage { get; set; }
		public string		V1Conditional { get; set; }
		/// <summary>
		/// IsAutoPublish and ExpireDispType are ints, like the other flags in this file, with no
		/// allowed range given.
		/// </summary>
		public int			IsAutoPublish { get; set; }
		public int			ExpireDispType { get; set; }
	}

	/// <summary>
	/// No field here is Required and there is no AppVersion or OsVersion, unlike the other
	/// parameter classes; all three inputs are strings.
	/// </summary>
	public class CLorlezoGoodsGetParam
	{
		public string Top { get; set; }
		public string Type { get; set; }
		public string Jan { get; set; }
	}

	public class CLorlezoGoodsRes
	{
		public string Goods { get; set; }
		public string Name { get; set; }
		public string Variation_name1 { get; set; }
		public string Variation_name2 { get; set; }
		public string Variation_group { get; set; }
		/// <summary>
		/// Sold and Sales are bools, while Backorder_fg and Set_fg stay strings.
		/// </summary>
		public bool Sold { get; set; }
		public string Stock_message { get; set; }
		public bool Sales { get; set; }
		/// <summary>
		/// Prices come both as doubles and as preformatted strings such as Format_price; this class
		/// does not derive the strings from the numbers.
		/// </summary>
		public double Price { get; set; }
		public double Original_price { get; set; }
		public string Format_price { get; set; }
		public string Format_original_price { get; set; }
		public double Net { get; set; }
		public double Original_net { get; set; }
		public string Format_net { get; set; }
		public string Format_original_net { get; set; }
		public int Point { get; set; }
		public string Sales_comment { get; set; }
		public string Category_name { get; set; }
		public string Comment { get; set; }
		public string Backorder_fg { get; set; }
		public string Src_s { get; set; }
		public string Src_l { get; set; }
		public string Src_c { get; set; }
		public string Src_n { get; set; }
		public string Src_n2 { get; set; }
		public string Item_code { get; set; }
		public string Set_fg { get; set; }
		public string Goods_path { get; set; }
		public string Length_multiply_qty { get; set; }
	}

	public class EcBeingApiRes
	{
		public string status { get; set; }
		public int result { get; set; }
		public string message { get; set; }
	}
}
