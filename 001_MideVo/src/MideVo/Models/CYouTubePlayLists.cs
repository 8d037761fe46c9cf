using MideVo.Utilities;
using FenmeTra;
using Newtonsoft.Json;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MideVo.Models
{
    /// <summary>
    /// The playlists of the channel, shown as up to ten tabs. Items always holds ten entries after
    /// a load; the ones without a playlist have width 0, so their tabs do not show.
    /// </summary>
    public class CYouTubePlayLists : BindableBase, ICYouTubePlayLists
    {
        private const int MaxPlayLists = 10;

        private ObservableCollection<CYouTubeChannel> _items = new ObservableCollection<CYouTubeChannel>();
        public ObservableCollection<CYouTubeChannel> Items { get { return _items; } set { SetProperty(ref _items, value); } }

        [JsonIgnore]
        public DateTime? LastApiConnentionTime { get; set; }

        public CYouTubePlayLists()
        {
        }

        /// <summary>
        /// 再生リスト一覧取得 (GET /youtube/v3/playlists). A reload within 60 counts of the last one
        /// keeps the tabs; the first tab starts selected.
        /// </summary>
        public async Task<Result> GetPlayListsAsync()
        {
            if (LastApiConnentionTime != null && CfTimer.CalcTimerCount(DateTime.Now, (DateTime)LastApiConnentionTime) < 60)
            {
                return Result.Success;
            }

            var http = new CfHttpClientYouTube();
            var res = await http.GetPlaylists().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }

            var items = new ObservableCollection<CYouTubeChannel>();
            foreach (CYouTubePlaylist playlist in ((CYouTubePlaylistsGetRes)res).items)
            {
                if (items.Count >= MaxPlayLists)
                {
                    break;
                }
                var channel = new CYouTubeChannel();
                channel.UpdateWithJson(playlist);
                items.Add(channel);
            }
            if (items.Count > 0)
            {
                items[0].IsSelected = true;
            }
            while (items.Count < MaxPlayLists)
            {
                items.Add(new CYouTubeChannel() { Width = new GridLength(0) });
            }
            Items = items;
            LastApiConnentionTime = DateTime.Now;
            return Result.Success;
        }
    }
}
