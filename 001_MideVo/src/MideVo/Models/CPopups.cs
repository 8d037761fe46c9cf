/*
 * Keeps the popup articles of one or more services in one observable list and decides which popup
 * to show. GetPopupsAsync downloads one service's list and builds a CPopup per entry. It fetches
 * each image and merges each popup into Data, keeping the local read count and last read time. It
 * then drops this service's entries the server no longer sends and any entry whose end time has
 * passed. GetOpenPopup picks the least-shown eligible popup for a service. IsReadPopupToday tells
 * whether any popup of that service was read on the current Japan-time date.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Prism.Mvvm;
using Xamarin.Forms;
using FenmeTra;
using MideVo.Utilities;

// ポップアップ用記事リストのデータクラス

namespace MideVo.Models
{
    public class CPopups : BindableBase, ICPopups
    {
        private ObservableCollection<CPopup> _data = new ObservableCollection<CPopup>();    // 中身
        public ObservableCollection<CPopup> Data
        {
            get { return _data; }
            set { SetProperty(ref _data, value); }
        }
        private int _serviceId = -1;    // このデータが属するサービスのID
        public int ServiceId
        {
            get { return _serviceId; }
            set { SetProperty(ref _serviceId, value); }
        }
        // コンストラクタ
        public CPopups()
        {
        }
        // このデータをこの日読み込み済みかどうかのBoolを返す
        public bool IsReadPopupToday(int serviceId)
        {
            // Both sides are compared as yyyyMMdd strings. A never-read popup keeps the default
            // DateTime, which formats as year 1 and never matches; an empty Data returns false.
            bool retBool = false;
            TimeSpan timeSpan = new TimeSpan(9, 0, 0);  // 日本時間へのオフセット
            DateTime dt = DateTime.UtcNow + timeSpan;   // 日本時間に変換
            string todayyymmdd = dt.ToString("yyyyMMdd");

            int iMax = Data.Count;
            for (int ii = 0; ii < iMax; ii++)
            {
                CPopup aPopup = Data[ii];
                if (aPopup.ServiceId != serviceId) continue;    // serviceIdが違う時は以下省略

                string aPopupReadDatetime = aPopup.LastReadDate.ToString("yyyyMMdd"); // このデータの読み込み日時yyyymmdd

                if (todayyymmdd == aPopupReadDatetime)  // この読み込み日時は、日本時間の今日の年月日と同じかどうか
                {
                    retBool = true; // 読み込み日時は同じなので「すでに読み込み済み」
                    break;
                }
            }

            return retBool;
        }

        // 指定サービスのデータのうち表示すべきデータを返す
        // 表示すべきデータがない時は新しく作成した空のデータを返す
        public CPopup GetOpenPopup(int serviceId)
        {
            DateTime dtNow = DateTime.UtcNow;   // 日本の時刻ではないがグリニッジの時刻でもこの比較ならOK

            // Returned unchanged when no popup qualifies, so the caller then gets a new CPopup
            // whose ArticleId and ServiceId are -1.
            CPopup retPopup = new CPopup();

            int articleIdMin = -1;   // 最終表示日が同じものを比較したときの最小のArticleId
            int readCountMin = -1;   // 最終表示日が同じものを比較したときの最小のReadCount

            int iMax = Data.Count;
            for (int ii = 0; ii < iMax; ii++)
            {
                CPopup aPopup = Data[ii];
                if (aPopup.ServiceId != serviceId) continue;   // serviceIdが違う時は以下省略
                // Since ReadCount starts at 0, a PopupCount of 0 or below makes the popup never
                // eligible.
                if (aPopup.ReadCount >= aPopup.PopupCount) continue;   // 表示回数が越えているときは以下省略
                if (aPopup.Expire < dtNow) continue;   // 表示終了日時を過ぎているときは以下省略

                // 以下は、serviceIdが合致していて、表示終了日時を過ぎていず、
                // 表示回数を越えていないデータに対するチェック

                if (articleIdMin == -1)
                {
                    // 最初に見つかったデータの表示回数とArticleIdを最小値として設定して、
                    // 返却データに設定
                    articleIdMin = aPopup.ArticleId;
                    readCountMin = aPopup.ReadCount;
                    retPopup = aPopup;
                    continue;
                }

                // The result is the eligible popup with the lowest ReadCount, with ties going to
                // the lowest ArticleId. For example, take (ArticleId 5, ReadCount 2), (9, 1), (3,
                // 1) in that order: 5 is taken first, 9 replaces it for its lower count, and 3
                // replaces 9 for the same count with a lower id.
                if (aPopup.ReadCount > readCountMin)
                {
                    // 現在の最小の表示回数より今回の表示回数のほうが多いときは、比較しない
                    continue;
                }
                else if (aPopup.ReadCount == readCountMin)
                {
                    // 最小の表示回数と、表示回数が同じときは、続けて、ArticleIdで比較
                    if (aPopup.ArticleId > articleIdMin)
                    {
                        // 現在の最小のArticleId より今回のArticleIdのほうが大きいときは、
                        // 現在の返却データを変えない
                        continue;
                    }
                }
                // 今回取得したデータのArticleId or ReadCountのほうが小さいのでこちらを返却するようにセットしてから続く
                articleIdMin = aPopup.ArticleId;
                readCountMin = aPopup.ReadCount;
                retPopup = aPopup;
            }

            return retPopup;
        }

        // サーバからデータを取得
        // 取ってきたデータの中にすでにあるデータが含まれている時は上書く
        // 取ってきたデータに含まれていない（サーバから削除された）データはDataから削除する
        public async Task<Result> GetPopupsAsync(int serviceId)
        {
            var http = new CfHttpClientPopups();
            http.Parameter.ServiceId = serviceId;
            // With ConfigureAwait(false), the rest of this method, including the changes to Data,
            // continues on whatever thread the request completes on.
            var res = await http.Get().ConfigureAwait(false);
            var name = res.GetType().Name;
            // An error is recognised by the runtime type name of the response. Its result is
            // passed back and Data is left untouched.
            if (name == "ErrResponce")
            {
                return ((FenmeTra.ErrResponce)res).result;
            }

            List<int> articleIds = new List<int>(); // サーバから取得したデータのArticleIdを格納するリスト
            // Any other response is cast to a list of CPopupGetRes; a response of a different type
            // would throw InvalidCastException here.
            var listCPopupGetRes = (List<FenmeTra.CPopupGetRes>)res;    // サーバから取得したデータ
            for (int ii = 0; ii < listCPopupGetRes.Count; ii++)
            {
                // サーバから取得したデータの数分、以下の処理
                // データの作成
                FenmeTra.CPopupGetRes res1 = listCPopupGetRes[ii];
                CPopup aPopup = new CPopup();
                aPopup.ArticleId = res1.ArticleId;
                aPopup.Expire = res1.Expire;
                aPopup.PopupTapUri = res1.PopupTapUri;
                aPopup.PopupCount = res1.PopupCount;
                aPopup.PopupImage = res1.PopupImage;
                aPopup.ReadCount = 0;   // サーバから取得したときの表示回数は0
                aPopup.ServiceId = serviceId;
                // These ids later decide which of this service's stored popups survive. An empty
                // server list therefore removes every popup of this service.
                articleIds.Add(res1.ArticleId); // サーバから取得したArticleIdを格納するリストに格納

                // 作成したデータの画像をダウンロード
                await aPopup.UpdateImageAsync();
                // Dataを更新（更新ロジックはUpdateData()メソッド内にて）
                this.UpdateData(aPopup);

            }

            // サーバから削除されたデータを削除
            this.RemoveDeleteData(serviceId, articleIds);
            // 表示期限が切れたデータを削除
            this.RemoveExpireData();
            return Result.Success;
        }

        // 一旦aPopupと等しいArticleIdのデータを削除し、aPopupを追加する。
        // その際、ReadCountとLastReadDateは元のデータのものを設定する。
        // 表示時に元のデータの「表示終了日時」「表示回数」が変わることがあるので、
        // 毎回データを更新している。
        private void UpdateData(CPopup popup)
        {
            // Matching is by ArticleId alone, not ServiceId. Only the first match is removed, and
            // the new object is appended, so an updated popup moves to the end of Data.
            int iMax = Data.Count;
            for (int ii = 0; ii < iMax; ii++)
            {
                CPopup tmpPopup = Data[ii];
                if (popup.ArticleId == tmpPopup.ArticleId)
                {
                    // Dataに同じArticleIdのデータがあった->いったん削除
                    // 表示"回数""最終表示日時"はそのままにしておくため設定
                    popup.ReadCount = tmpPopup.ReadCount;
                    popup.LastReadDate = tmpPopup.LastReadDate;
                    // Breaking right after RemoveAt keeps the cached iMax from indexing past the
                    // shortened list.
                    Data.RemoveAt(ii);
                    break;
                }
            }
            // データを追加
            Data.Add(popup);
        }
        // サーバから削除されたデータを削除するために、削除対象のサービスの、最新通信で送信されていないArticleIdのデータを削除
        private void RemoveDeleteData(int serviceId, List<int> articleIds)
        {
            // 最終要素から削除するためにii--で回してます
            for (int ii = Data.Count - 1; ii >= 0; ii--)
            {
                // Walking from the end means RemoveAt only shifts entries already visited. Popups
                // of other services are kept whatever their ids.
                CPopup tmpPopup = Data[ii];
                if (tmpPopup.ServiceId == serviceId)
                {
                    if (articleIds.Contains(tmpPopup.ArticleId) == false)
                    {
                        Data.RemoveAt(ii);
                    }
                }
            }
        }
        // 表示時間が切れたデータを削除
        private void RemoveExpireData()
        {
            // Unlike RemoveDeleteData, this pass covers every service. It uses the same UtcNow
            // comparison as GetOpenPopup.
            DateTime dt = DateTime.UtcNow;
            // 最終要素から削除するためにii--で回してます
            for (int ii = Data.Count - 1; ii >= 0; ii--)
            {
                if (Data[ii].Expire < dt)
                {
                    Data.RemoveAt(ii);
                }
            }
        }
    }
}
