// Stands in for the app's server: the main API (/c/...), every call of gaps/api.md §A, worked out
// from the store and the request.
using System;
using System.Collections.Generic;
using System.Linq;
using FenmeTra;
using Microsoft.AspNetCore.Builder;

namespace MideVo.ApiServer
{
    public static class Api
    {
        private static readonly ApiOKRes OK = new ApiOKRes { Status = "OK" };

        public static void Map(WebApplication app, Store store)
        {
            // anonymous: the call is also made before sign-in, with the token "dummy"
            void C(string method, string path, bool anonymous, Func<Call, object> answer) => Call.Map(app, store, method, path, anonymous, true, answer);

            //---------------
            // users and sign-in
            //---------------
            C("POST", "/c/User/", true, c =>
            {
                var p = c.Read<CUserPostParam>();
                if (c.S.UserByMail(p.MailAddress) != null)
                {
                    throw new ApiError(Result.RegMailaddr);
                }
                var u = new User { UserNumber = c.S.NewUserNumber(), Pin = c.S.Digits(4) };
                c.Fill(u);
                c.S.Users.Add(u);
                return new CUserPostRes { UserNumber = u.UserNumber, Pin = u.Pin, AccessToken = c.S.SignIn(u), V1CardKey = u.V1CardKey, V1CardSecret = u.V1CardSecret };
            });
            C("PUT", "/c/User/", false, c =>
            {
                var p = c.Read<CUserPutParam>();
                if (c.S.UserByMail(p.MailAddress) is User other && other != c.User)
                {
                    throw new ApiError(Result.RegMailaddr);
                }
                c.Fill(c.User);
                return OK;
            });
            C("DELETE", "/c/User/", false, c =>
            {
                c.User.Deleted = true;
                c.S.Members.Where(m => m.UserNumber == c.User.UserNumber).ToList().ForEach(m => m.Withdrawn = true);
                return OK;
            });
            C("POST", "/c/App/", true, c =>
            {
                var p = c.Read<CAppPostParam>();
                string id = p.UserNumberOrMail?.Trim() ?? "", pass = p.PinOrPass ?? "";
                var u = c.S.Users.Find(x => !x.Deleted && (x.UserNumber == id && x.Pin == pass || Store.SameMail(x.MailAddress, id) && pass != "" && x.V1Password == pass))
                    ?? c.S.Members.Where(m => !m.Withdrawn && Store.SameMail(m.MailAddress, id) && pass != "" && m.SpPassword == pass).Select(m => c.S.User(m.UserNumber)).FirstOrDefault(x => x != null)
                    ?? throw new ApiError(Result.LoginFail);
                u.DeviceType = p.DeviceType;
                u.DeviceToken = p.DeviceToken ?? u.DeviceToken;
                u.V1IsPushDisable = p.V1IsPushDisable;
                return new CAppPostRes
                {
                    UserNumber = u.UserNumber, Pin = u.Pin, AccessToken = c.S.SignIn(u), IsFromV1 = (IsFromV1)u.IsFromV1, MailAddress = u.MailAddress ?? "",
                    V1CardKey = u.V1CardKey, V1CardSecret = u.V1CardSecret, MemberNumber = c.S.Member(u, c.App.SpecialServiceId)?.MemberNumber ?? "",
                };
            });
            C("POST", "/c/AccessTokenV1/", true, c =>
            {
                var p = c.Read<CAccessTokenV1PostParam>();
                var v1 = c.S.V1(RegMode.RegByMigrationCardKeySecret, p.V1CardKey.ToString(), p.V1CardSecret) ?? throw new ApiError(Result.LoginFail);
                var u = c.S.User(v1.MigratedBy) ?? c.S.Users.Find(x => !x.Deleted && x.V1CardKey == v1.CardKey && x.V1CardSecret == v1.CardSecret);
                if (u == null)
                {
                    u = new User { UserNumber = c.S.NewUserNumber(), Pin = c.S.Digits(4), MailAddress = v1.MailAddress, V1Password = v1.Password, IsFromV1 = (int)IsFromV1.FromV1, V1CardKey = v1.CardKey, V1CardSecret = v1.CardSecret };
                    c.S.Users.Add(u);
                }
                return new CAccessTokenV1PostRes { UserNumber = u.UserNumber, Pin = u.Pin, AccessToken = c.S.SignIn(u), MailAddress = u.MailAddress ?? "" };
            });
            C("POST", "/c/UserNumberPin/", true, c =>
            {
                var u = c.S.UserByMail(c.Read<CUserNumberPinPostParam>().MailAddress) ?? throw new ApiError(Result.UnregMailaddr);
                u.ResetCode = c.S.Digits(6);
                return new CUserNumberPinPostRes { PasswordResetCode = u.ResetCode };
            });
            C("POST", "/c/OkV1Reset/", true, c =>
            {
                string mail = c.Read<COkV1ResetPostParam>().MailAddress;
                var v1 = c.S.V1Accounts.Find(v => Store.SameMail(v.MailAddress, mail)) ?? throw new ApiError(Result.UnregMailaddr);
                v1.ResetCode = c.S.Digits(6);
                return new COkV1ResetPostRes { PasswordResetCode = v1.ResetCode };
            });
            C("POST", "/c/OkV1Auth/", true, c =>
            {
                var p = c.Read<COkV1AuthPostParam>();
                var v1 = p.OkV1MemberType == OkV1MemberType.CardMember ? c.S.V1(RegMode.RegByMigrationCardNumPass, p.CardNumber, p.Password)
                    : p.OkV1MemberType == OkV1MemberType.AppMember && !string.IsNullOrEmpty(p.CardKey) ? c.S.V1(RegMode.RegByMigrationCardKeySecret, p.CardKey, p.CardSecret)
                    : c.S.V1(RegMode.RegByMigrationMailPass, p.MailAddress, p.Password);
                if (v1 == null)
                {
                    throw new ApiError(Result.LoginFail);
                }
                if (v1.MigratedBy != "")
                {
                    throw new ApiError(Result.AlreadyMigrated);
                }
                return Call.As<COkV1AuthPostRes>(v1);
            });
            C("POST", "/c/OtherApp/", true, c =>
            {
                string token = c.Read<COtherAppPostParam>().OtherAccessToken ?? "";
                if (!c.S.Tokens.TryGetValue(token, out var number) || c.S.User(number)?.Token != token)
                {
                    throw new ApiError(Result.TokenInvalid, 401);
                }
                // the partner app's member of this app's service becomes the caller's (in place of the caller's own tie to it)
                var theirs = c.S.Member(c.S.User(number), c.App.SpecialServiceId);
                if (c.User != null && theirs != null && theirs.UserNumber != c.User.UserNumber)
                {
                    c.S.Members.Remove(c.S.Member(c.User, theirs.ServiceId));
                    theirs.UserNumber = c.User.UserNumber;
                }
                return OK;
            });

            //---------------
            // services and cards
            //---------------
            C("GET", "/c/Services/", false, c => c.S.Services.Where(s => c.Lists(s) && c.S.Member(c.User, s.ServiceId) != null).Select(s => ServiceRes(c, s)).ToList());
            C("GET", "/c/Services/{id:int}/", true, c =>
            {
                var s = c.S.Service(c.RouteId) ?? throw new ApiError(Result.ParamInvalid, 404);
                if (c.User != null)
                {
                    c.User.ServiceChecked = s.ServiceId;
                }
                return ServiceRes(c, s);
            });
            C("GET", "/c/Service/", false, c =>
            {
                string code = c.Q("ServiceBarcode");
                return ServiceRes(c, c.S.Services.Find(s => s.ServiceBarcodes.Contains(code)) ?? throw new ApiError(Result.BarcodeInvalid));
            });
            C("POST", "/c/Service/", false, c =>
            {
                var p = c.Read<CServicePostParam>();
                var card = Card(c, p.CardBarcode, p.Pin);
                c.User.CardChecked = card.CardBarcode;
                return ServiceRes(c, c.S.Service(card.ServiceId));
            });

            //---------------
            // members
            //---------------
            C("POST", "/c/Member/", false, c =>
            {
                var p = c.Read<CMemberPostParam>();
                Service svc;
                Card card = null;
                V1Account v1 = null;
                // The body names no service: it follows from RegMode.
                switch (p.RegMode)
                {
                    case RegMode.RegByAppKey:
                        // a special app's service; from the standard app, the service just opened (with the card just found with its PIN, if it is that service's)
                        int sid = c.App.SpecialServiceId > 0 ? c.App.SpecialServiceId : c.User.ServiceChecked;
                        card = c.App.SpecialServiceId > 0 ? null : c.S.Cards.Find(x => x.CardBarcode == c.User.CardChecked && x.ServiceId == sid);
                        svc = c.S.Service(sid);
                        break;
                    case RegMode.RegByBarcode:
                        // a service barcode, a card barcode (a card moved to the app) or, from a special app, none
                        string code = p.ServiceBarcode ?? "";
                        card = c.S.Cards.Find(x => x.CardBarcode == code);
                        svc = card != null ? c.S.Service(card.ServiceId)
                            : code == "" ? c.S.Service(c.App.SpecialServiceId)
                            : c.S.Services.Find(s => s.ServiceBarcodes.Contains(code)) ?? throw new ApiError(Result.BarcodeInvalid);
                        break;
                    case RegMode.RegByArticleId:
                        svc = c.S.Service(c.S.Articles.Find(a => a.ArticleId == p.ArticleId)?.ServiceId ?? 0) ?? throw new ApiError(Result.ArticleInvalid);
                        break;
                    default:
                        v1 = c.S.V1(p.RegMode, p.Option1, p.Option2) ?? throw new ApiError(Result.OldDataInvalid);
                        if (v1.MigratedBy != "")
                        {
                            throw new ApiError(Result.AlreadyMigrated);
                        }
                        svc = c.S.Service(v1.ServiceId);
                        break;
                }
                if (svc == null)
                {
                    throw new ApiError(Result.ParamInvalid);
                }
                if (card != null && card.UserNumber != "" && card.UserNumber != c.User.UserNumber)
                {
                    throw new ApiError(Result.RegisteredServices);
                }
                var m = c.S.Member(c.User, svc.ServiceId);
                if (m?.RegisterStatus == (int)RegisterStatus.Registerd)
                {
                    throw new ApiError(Result.RegisteredServices);
                }
                if (m == null)
                {
                    c.S.Members.Add(m = new Member { ServiceId = svc.ServiceId, UserNumber = c.User.UserNumber });
                }
                c.Fill(m);
                // The special app's sign-up call (its key, no name, no mail) only ties the user to its service;
                // the registration with a profile makes the member.
                if (p.RegMode != RegMode.RegByAppKey || card != null || (p.LastName ?? "") + p.FirstName + p.MailAddress != "")
                {
                    Register(c, m, card);
                }
                if (v1 != null)
                {
                    v1.MigratedBy = c.User.UserNumber;
                }
                var res = Call.As<CMemberPostRes>(svc);
                res.UserNumber = c.User.UserNumber;
                res.Pin = c.User.Pin;
                res.MemberNumber = m.MemberNumber;
                return res;
            });
            C("GET", "/c/Member/", false, c => Call.As<CMemberGetRes>(c.Member(c.QI("ServiceId"), false)));
            C("PUT", "/c/Member/", false, c =>
            {
                var p = c.Read<CMemberPutParam>();
                var m = c.Member(p.ServiceId, false);
                var card = p.IsFromCard == IsFromCard.FromCard ? Card(c, p.CardBarcode, p.Pin) : null;
                if (card != null && card.ServiceId != p.ServiceId)
                {
                    throw new ApiError(Result.ServiceMismatch);
                }
                string password = m.SpPassword;
                c.Fill(m);
                if (string.IsNullOrEmpty(m.SpPassword))
                {
                    m.SpPassword = password;
                }
                Register(c, m, card);
                return new CMemberPutRes { UserNumber = c.User.UserNumber, Pin = c.User.Pin, MemberNumber = m.MemberNumber };
            });
            C("DELETE", "/c/Member/", false, c =>
            {
                var m = c.Member(c.Read<CMemberGetDeleteParam>().ServiceId, false);
                m.Withdrawn = true;
                m.Balance = null;   // 退会: all points expire
                return OK;
            });

            //---------------
            // follows
            //---------------
            C("GET", "/c/Categories/", false, c =>
            {
                int sid = c.QI("ServiceId");
                var m = c.Member(sid, false);
                return c.S.Service(sid).ShopCategorys.Select(k => new CCategoriesGetRes { ShopCategoryId = k.ShopCategoryId, ShopCategoryName = k.ShopCategoryName, IsFollow = m.CategoryIds.Contains(k.ShopCategoryId) ? 1 : 0 }).ToList();
            });
            C("PUT", "/c/Categories/", false, c =>
            {
                var p = c.Read<CCategoriesPutParam>();
                var m = c.Member(p.ServiceId, false);
                m.CategoryIds = (p.ShopCategoryIds ?? new List<int>()).Distinct().Where(id => c.S.Service(p.ServiceId).ShopCategorys.Any(k => k.ShopCategoryId == id)).ToList();
                return OK;
            });
            C("GET", "/c/Shops/", false, c =>
            {
                int sid = c.QI("ServiceId");
                var m = c.Member(sid, false);
                return c.S.ShopsOf(sid).Select(sh => new CShopsGetRes { ShopId = sh.ShopId, ShopName = sh.ShopName, IsFollow = m.ShopIds.Contains(sh.ShopId) ? 1 : 0 }).ToList();
            });
            C("PUT", "/c/Shops/", false, c =>
            {
                var p = c.Read<CShopsPutParam>();
                var m = c.Member(p.ServiceId, false);
                m.ShopIds = (p.ShopIds ?? new List<int>()).Distinct().Where(id => c.S.ShopsOf(p.ServiceId).Any(sh => sh.ShopId == id)).ToList();
                return OK;
            });

            //---------------
            // news and coupons
            //---------------
            C("GET", "/c/PublicNews/", true, c => PublicArticles(c, false));
            C("GET", "/c/PublicCoupons/", true, c => PublicArticles(c, true));
            C("GET", "/c/News/", false, c => ServiceArticles(c, false));
            C("GET", "/c/Coupons/", false, c => ServiceArticles(c, true));
            C("PUT", "/c/Coupons/{id:int}", false, c =>
            {
                var p = c.Read<CCouponsPutParam>();
                var a = c.S.Articles.Find(x => x.ArticleId == c.RouteId && x.IsCoupon);
                if (a == null || (p.ServiceId > 0 && a.ServiceId != p.ServiceId) || !Live(a, c.Now) || a.CouponAvailabilityStartAt > c.Now)
                {
                    throw new ApiError(Result.CouponInvalid);
                }
                var m = c.Member(a.ServiceId, true);
                var use = m.CouponUses.Find(u => u.ArticleId == a.ArticleId);
                if (use != null)
                {
                    // A sale coupon stays in use for CouponbSaleHour from its first use; anything else is used once.
                    if (a.CouponbSaleHour > 0 && c.Now < use.AcceptTime.AddHours(a.CouponbSaleHour))
                    {
                        return new CCouponsPutRes { AcceptTime = use.AcceptTime };
                    }
                    throw new ApiError(Result.UsedCoupon);
                }
                m.CouponUses.Add(new CCouponUseRes { ArticleId = a.ArticleId, AcceptTime = c.Now });
                return new CCouponsPutRes { AcceptTime = c.Now };
            });
            C("GET", "/c/CouponUses/", false, c => new CCouponUsesGetRes { CouponUses = c.S.Member(c.User, c.QI("ServiceId"))?.CouponUses.ToList() ?? new List<CCouponUseRes>() });

            //---------------
            // popups and blogs
            //---------------
            C("GET", "/c/Popups/", false, c => c.S.Popups.Where(p => p.ServiceId == c.QI("ServiceId") && p.Expire > c.Now).Select(Call.As<CPopupGetRes>).ToList());
            C("GET", "/c/Blogs/", false, c =>
            {
                int sid = c.QI("ServiceId"), cls = c.Q("BlogArticleClass") == "" ? -1 : c.QI("BlogArticleClass");
                var themes = c.Http.Request.Query.Where(q => q.Key.StartsWith("BlogArticleThemeName")).Select(q => q.Value.ToString()).Where(t => t != "").ToList();
                var list = c.S.Blogs.Where(b => b.ServiceId == sid && (cls < 0 || (int)b.BlogArticleClass == cls) && (themes.Count == 0 || themes.Contains(b.BlogArticleThemeName)) && !(b.PostAt > c.Now))
                    .OrderByDescending(b => b.PostAt).ThenByDescending(b => b.BlogArticleId).ToList();
                var (page, lastKey) = Page(list, c.Q("LastKey"), c.QI("Count"), b => b.BlogArticleId);
                return new CBlogsGetRes { LastKey = lastKey, Articles = page.Select(Call.As<CBlogArticleRes>).ToList() };
            });
            C("GET", "/c/Blogs/{id:int}/", false, c =>
            {
                int sid = c.QI("ServiceId");
                var b = c.S.Blogs.Find(x => x.BlogArticleId == c.RouteId && (sid <= 0 || x.ServiceId == sid)) ?? throw new ApiError(Result.BlogNotFound, 404);
                return Call.As<CBlogGetIdRes>(b);
            });

            //---------------
            // points, barcode, clock
            //---------------
            C("GET", "/c/Balance/", false, c =>
            {
                int sid = c.QI("ServiceId");
                var m = c.Member(sid, true);
                var svc = c.S.Service(sid);
                var b = Call.As<CBalanceRes>(m.Balance ?? new CBalanceRes
                {
                    Rank = 1,
                    PointTypes = new List<CBalanceResPointType> { new CBalanceResPointType { PointTypeId = 1, PointName = svc.MainPointName, IsMainPoint = IsMainPoint.Target, Balances = new List<CBalanceResBalance>() } },
                });
                // 有効期限切れのポイントを除いて集計する
                foreach (var pt in b.PointTypes)
                {
                    pt.Balances = (pt.Balances ?? new List<CBalanceResBalance>()).Where(l => !(l.Expire <= c.Now)).OrderBy(l => l.Expire ?? DateTime.MaxValue).ToList();
                    pt.Balance = pt.Balances.Sum(l => l.Balance);
                }
                b.TotalBalance = b.PointTypes.Where(pt => pt.IsMainPoint == IsMainPoint.Target).Sum(pt => pt.Balance);
                b.RankName = new[] { svc.RankName1, svc.RankName2, svc.RankName3, svc.RankName4, svc.RankName5 }[Math.Clamp(b.Rank, 1, 5) - 1];
                return b;
            });
            C("GET", "/c/Histories/", false, c =>
            {
                var m = c.Member(c.QI("ServiceId"), true);
                var before = c.QT("PrevTiming");    // the list as it was at that time, so StartPos pages through a fixed list
                var list = m.Histories.Where(h => before == null || h.ExecutionAt <= before).OrderByDescending(h => h.ExecutionAt).Skip(Math.Max(0, c.QI("StartPos")));
                int count = c.QI("Count");
                return (count > 0 ? list.Take(count) : list).ToList();
            });
            C("POST", "/c/Barcode/", false, c =>
            {
                var p = c.Read<CBarcodePostParam>();
                var m = c.Member(p.ServiceId, true);
                if (p.ArticleId > 0 && !c.S.Articles.Any(a => a.ArticleId == p.ArticleId && a.IsCoupon && a.ServiceId == p.ServiceId))
                {
                    throw new ApiError(Result.CouponInvalid);
                }
                string code;
                do
                {
                    code = "29" + c.S.Digits(14);
                } while (c.S.Barcodes.Any(x => x.Barcode == code));
                c.S.Barcodes.Add(new OneTimeBarcode { Barcode = code, MemberNumber = m.MemberNumber, ServiceId = p.ServiceId, ArticleId = p.ArticleId, ExpireAt = c.Now.AddMinutes(Setting.OnetimeBarcodeLimitMin) });
                return new CBarcodeRes { Barcode = code };
            });
            C("GET", "/c/NowDateTime/", true, c => new CNowDateTimeGetRes { Now = c.Now });

            //---------------
            // purchase history: the member comes from the token and the app
            //---------------
            C("GET", "/c/DorrenorPurchaseHistoryShop/", false, c =>
            {
                var (page, per, next) = Pages(c, MembersOfApp(c).SelectMany(m => m.Purchases).OrderByDescending(x => x.PurcheseAt).ToList());
                return new CDorrenorPurchaseHistoryShopRes { ListPerPage = per, NextPage = next, Purchases = page };
            });
            C("GET", "/c/DorrenorPurchaseHistoryEC/", false, c =>
            {
                var (page, per, next) = Pages(c, MembersOfApp(c).SelectMany(m => m.EcOrders).OrderByDescending(x => x.order_dt).ToList());
                return new CDorrenorPurchaseHistoryECRes { ListPerPage = per, NextPage = next, ECSalesList = page };
            });
        }

        //---------------
        // helpers
        //---------------
        private static CServiceRes ServiceRes(Call c, Service s)
        {
            var r = Call.As<CServiceRes>(s);
            var m = c.User == null ? null : c.S.Member(c.User, s.ServiceId);
            r.RegisterStatus = (RegisterStatus)(m?.RegisterStatus ?? 0);
            r.MemberNumber = m?.MemberNumber ?? "";
            r.IsPush = (IsEnable)(m?.IsPush ?? 0);
            r.LastName = m?.LastName ?? "";
            r.FirstName = m?.FirstName ?? "";
            return r;
        }

        /// <summary>The card with its PIN; a card already moved to another user can't be taken.</summary>
        private static Card Card(Call c, string barcode, string pin)
        {
            var card = c.S.Cards.Find(x => x.CardBarcode == barcode) ?? throw new ApiError(Result.BarcodeInvalid);
            if (card.Pin != (pin ?? ""))
            {
                throw new ApiError(Result.IgnoreBarcodeOrPin);
            }
            if (card.UserNumber != "" && card.UserNumber != c.User.UserNumber)
            {
                throw new ApiError(Result.RegisteredServices);
            }
            return card;
        }

        /// <summary>Makes the membership a registered one: a moved card lends its number, else it gets a new one.</summary>
        private static void Register(Call c, Member m, Card card)
        {
            m.RegisterStatus = (int)RegisterStatus.Registerd;
            if (card != null)
            {
                card.UserNumber = c.User.UserNumber;
                m.MemberNumber = card.CardBarcode;
            }
            if (m.MemberNumber == "")
            {
                m.MemberNumber = c.S.NewMemberNumber(m.ServiceId);
            }
        }

        private static IEnumerable<Member> MembersOfApp(Call c) =>
            c.S.Members.Where(m => m.UserNumber == c.User.UserNumber && !m.Withdrawn && (c.App.SpecialServiceId == 0 || m.ServiceId == c.App.SpecialServiceId));

        private static bool Live(Article a, DateTime now) => a.ReleaseAt <= now && !(a.Expire <= now);

        /// <summary>News or coupons near the device (or everywhere at 0,0) from the services this app lists, by target type.</summary>
        private static object PublicArticles(Call c, bool coupons)
        {
            int target = c.QI("ArticleTargetType");
            double lat = c.QD("Latitude"), lon = c.QD("Longitude");
            var list = Sorted(c.S.Articles.Where(a => a.IsCoupon == coupons && Live(a, c.Now) && c.Lists(c.S.Service(a.ServiceId)) && (target == 0 || a.ArticleTargetType == target)
                && (lat == 0 && lon == 0 || ShopsOf(c.S, a).Any(sh => Km(sh, lat, lon) <= 30))));
            var (page, lastKey) = Page(list, c.Q("LastKey"), c.QI("Count"), a => a.ArticleId);
            // CPublicCouponsGetRes has the same shape
            return new CPublicNewsGetRes
            {
                LastKey = lastKey,
                Articles = page.Select(a =>
                {
                    var r = Call.As<CPublicArticleRes>(a);
                    r.AcceptTime = c.User == null ? null : c.S.Member(c.User, a.ServiceId)?.CouponUses.Find(u => u.ArticleId == a.ArticleId)?.AcceptTime;
                    return r;
                }).ToList(),
            };
        }

        /// <summary>A service's news or coupons; IsFollowOnly=1 keeps those of the followed shops and categories.</summary>
        private static object ServiceArticles(Call c, bool coupons)
        {
            int sid = c.QI("ServiceId");
            var m = c.S.Member(c.User, sid);
            bool followOnly = c.QI("IsFollowOnly") == 1;
            var list = Sorted(c.S.Articles.Where(a => a.IsCoupon == coupons && a.ServiceId == sid && Live(a, c.Now) && (!followOnly || m != null && Followed(c.S, m, a))));
            var (page, lastKey) = Page(list, c.Q("LastKey"), c.QI("Count"), a => a.ArticleId);
            // CCouponsGetRes has the same shape
            return new CNewsGetRes { LastKey = lastKey, Articles = page.Select(Call.As<CArticleRes>).ToList() };
        }

        private static bool Followed(Store s, Member m, Article a) => a.ShopId > 0
            ? m.ShopIds.Contains(a.ShopId) || m.CategoryIds.Contains(s.CategoryOfShop(a.ShopId)?.ShopCategoryId ?? 0)
            : a.ShopCategoryId > 0 && (m.CategoryIds.Contains(a.ShopCategoryId) || ShopsOf(s, a).Any(sh => m.ShopIds.Contains(sh.ShopId)));

        private static IEnumerable<Shop> ShopsOf(Store s, Article a) => a.ShopId > 0 ? s.ShopsOf(a.ServiceId).Where(sh => sh.ShopId == a.ShopId)
            : a.ShopCategoryId > 0 ? s.Service(a.ServiceId).ShopCategorys.Where(k => k.ShopCategoryId == a.ShopCategoryId).SelectMany(k => k.Shops)
            : s.ShopsOf(a.ServiceId);

        private static double Km(Shop sh, double lat, double lon)
        {
            double dy = (sh.Latitude - lat) * 111.0, dx = (sh.Longitude - lon) * 111.0 * Math.Cos(lat * Math.PI / 180);
            return Math.Sqrt(dx * dx + dy * dy);
        }

        private static List<Article> Sorted(IEnumerable<Article> list) => list.OrderByDescending(a => a.ReleaseAt).ThenByDescending(a => a.ArticleId).ToList();

        /// <summary>Count items after the one whose id is LastKey; the next LastKey, or "0" at the end.</summary>
        private static (List<T>, string) Page<T>(List<T> all, string lastKey, int count, Func<T, int> id)
        {
            int start = int.TryParse(lastKey, out var key) && key > 0 ? all.FindIndex(x => id(x) == key) + 1 : 0;
            var page = all.Skip(start).Take(count > 0 ? count : 20).ToList();
            return (page, start + page.Count < all.Count ? id(page[page.Count - 1]).ToString() : "0");
        }

        /// <summary>Page (from 0) of ListPerPage rows; NextPage is 0 at the end.</summary>
        private static (List<T>, int, int) Pages<T>(Call c, List<T> all)
        {
            int per = c.QI("ListPerPage") > 0 ? c.QI("ListPerPage") : 50, page = Math.Max(0, c.QI("Page"));
            return (all.Skip(page * per).Take(per).ToList(), per, (page + 1) * per < all.Count ? page + 1 : 0);
        }
    }
}
