/*
 * Bindable list of the videos of one playlist, read page by page from the YouTube playlistItems
 * call through CfHttpClientYouTube. GetPlaylistItemsAsync either rebuilds Items from the first
 * page or appends the next page, then stores the response's page token and page info.
 * LastApiConnentionTime is set only by first-page loads and is left out of JSON, so a copy read
 * back from JSON has none and reloads.
 */
using MideVo.Utilities;
using FenmeTra;
using Newtonsoft.Json;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace MideVo.Models
{
    /// <summary>
    /// The videos of one playlist, paged by NextPageToken (empty after the last page).
    /// </summary>
    public class CYouTubePlayListItems : BindableBase, ICYouTubePlayListItems
    {
        private string _playlistId = "";
        public string PlaylistId { get { return _playlistId; } set { SetProperty(ref _playlistId, value); } }
        private string _nextPageToken = "";
        public string NextPageToken { get { return _nextPageToken; } set { SetProperty(ref _nextPageToken, value); } }
        private int _totalResults;
        public int TotalResults { get { return _totalResults; } set { SetProperty(ref _totalResults, value); } }
        private int _resultsPerPage;
        public int ResultsPerPage { get { return _resultsPerPage; } set { SetProperty(ref _resultsPerPage, value); } }
        private ObservableCollection<CYouTubeVideo> _items = new ObservableCollection<CYouTubeVideo>();
        public ObservableCollection<CYouTubeVideo> Items { get { return _items; } set { SetProperty(ref _items, value); } }

        [JsonIgnore]
        public DateTime? LastApiConnentionTime { get; set; }

        public CYouTubePlayListItems()
        {
        }

        /// <summary>
        /// 再生リストの動画取得 (GET /youtube/v3/playlistItems). A reload starts from the first page
        /// (skipped within 60 counts of the last one); the next page is appended.
        /// </summary>
        public async Task<Result> GetPlaylistItemsAsync(bool isGetNextPage)
        {
            // Asking for a next page when there is no token (nothing loaded yet, or the last page
            // already read) does nothing and still reports success.
            if (isGetNextPage && string.IsNullOrEmpty(NextPageToken))
            {
                return Result.Success;
            }
            // Example: a reload 30 counts after the last first-page load returns at once and keeps
            // the current Items; at 60 or more it calls the API again.
            if (!isGetNextPage && LastApiConnentionTime != null && CfTimer.CalcTimerCount(DateTime.Now, (DateTime)LastApiConnentionTime) < 60)
            {
                return Result.Success;
            }

            var http = new CfHttpClientYouTube();
            var res = await http.GetPlaylistItems(PlaylistId, isGetNextPage ? NextPageToken : "").ConfigureAwait(false);
            // An error response is recognised by its type name, and its result is passed on. Items
            // and the token stay as they were.
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }

            var json = (CYouTubePlaylistItemsGetRes)res;
            // For a next page, videos are added to the existing collection. For a reload, a new
            // collection is filled and swapped in only at the end, so the view keeps the old list
            // meanwhile.
            var items = isGetNextPage ? Items : new ObservableCollection<CYouTubeVideo>();
            foreach (CYouTubePlaylistItem item in json.items)
            {
                var video = new CYouTubeVideo();
                video.UpdateWithJson(item);
                // The thumbnail task is started without waiting, so each video is listed at once
                // with its placeholder image.
                video.UpdateImageAsync();
                items.Add(video);
            }
            Items = items;
            // An empty or null token after the last page makes later next-page requests return
            // early.
            NextPageToken = json.nextPageToken;
            if (json.pageInfo != null)
            {
                TotalResults = json.pageInfo.totalResults;
                ResultsPerPage = json.pageInfo.resultsPerPage;
            }
            if (!isGetNextPage)
            {
                LastApiConnentionTime = DateTime.Now;
            }
            return Result.Success;
        }
    }
}
