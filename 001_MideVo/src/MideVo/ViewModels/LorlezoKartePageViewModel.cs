/*
 * Karte page view model that works on a copy. The constructor deep-copies the saved karte into
 * TemporaryKarte through a JSON round trip, and the copy is used for editing. Destroy writes the
 * copy back only if its JSON differs from the saved one. The member is fetched at start so the
 * page can show the member's name.
 */
using System;
using System.Threading.Tasks;
using MideVo.Models;
using MideVo.Utilities;
using FenmeTra;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace MideVo.ViewModels
{
    // <summary>
    // カルテページの ViewModel です。カルテはスマートフォン内にだけ保存します（APIはありません）。
    // </summary>
    public class LorlezoKartePageViewModel : ViewModelBase
    {
        // <summary>
        // サイズの選択ページへ（"sizeA" 〜 "sizeD"）
        // </summary>
        public DelegateCommand<string> CommandMoveToLorlezoKarteSelectPage { get; private set; }

        // <summary>
        // コンストラクタです。保存済みのカルテを編集用にコピーします。
        // </summary>
        public LorlezoKartePageViewModel(INavigationService navigationService
                              , IPageDialogService pageDialogService
                              , IPlatformService platformService
                              , IDataManager dataManager
                              , IGoogleAnalytics googleAnalytics
        ) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            this.Title = TrackingManager.LorrotixPrivateChart;

            // Serialising and reading back gives an object that shares no references with
            // LorlezoKarte. Changes to the copy leave the saved karte untouched until Destroy.
            DataManager.TemporaryKarte = JsonConvert.DeserializeObject<CLorlezoKarte>(JsonConvert.SerializeObject(DataManager.LorlezoKarte));

            this.CommandMoveToLorlezoKarteSelectPage = new DelegateCommand<string>(async (target) =>
            {
                // The target is appended to the query as given; for example, "sizeA" gives
                // LorlezoKarteSelectPage?target=sizeA.
                await OpenNavigationView("LorlezoKarteSelectPage?target=" + target);
            });

            // 会員名（カナ）の表示のため
            GetMemberAsync();
        }

        private async Task GetMemberAsync()
        {
            var member = DataManager.SelectedService.Member;
            // The member object stored on the selected service is given that service's id before
            // the call.
            member.ServiceId = DataManager.SelectedServiceId;
            Result result = await member.GetMemberAsync();
            if (result != Result.Success)
            {
                await DidGetApiErrorReslutAsync(result);
            }
        }

        // <summary>
        // 閉じたときに、変更があればカルテを保存します。
        // </summary>
        public override void Destroy()
        {
            base.Destroy();
            // UpdateAt is stamped only after the comparison. Opening and closing without changes
            // keeps the old timestamp and does not save.
            if (JsonConvert.SerializeObject(DataManager.TemporaryKarte) != JsonConvert.SerializeObject(DataManager.LorlezoKarte))
            {
                DataManager.TemporaryKarte.UpdateAt = DateTime.UtcNow;
                DataManager.LorlezoKarte = DataManager.TemporaryKarte;
                DataManager.SaveAsync();
            }
        }
    }
}
