/*
 * Queries YouTube Data API playlists and playlist items: each method points Endpoint at its own
 * URL, builds a fresh parameter object, stores it in SendParameter and awaits CallAsync with its
 * response type. The constructor sets neither endpoint nor parameters, so each method brings its
 * own.
 */
using System.Threading.Tasks;
using FenmeTra;

namespace MideVo.Utilities
{
    public class CfHttpClientYouTube : CfHttpClient
    {
        public CYouTubePlaylistsGetParam PlaylistsParameter { get; set; }

        public CYouTubePlaylistItemsGetParam PlaylistItemsParameter { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CfHttpClientYouTube() : base(CreateMember: true)
        {
        }

        /// <summary>
        /// 再生リスト一覧取得
        /// </summary>
        /// <returns>The get.</returns>
        public async Task<object> GetPlaylists()
        {
            this.Endpoint = ApiEndpoint.OkYouTubeApiPlayLists;

            // Replaced on every call, so values a caller sets on PlaylistsParameter beforehand are
            // not sent.
            PlaylistsParameter = new CYouTubePlaylistsGetParam()
            {
                part = "snippet",
                channelId = "YOUR_YOUTUBE_CHANNEL_ID",
                key = "YOUR_YOUTUBE_API_KEY"
            };

            this.SendParameter = PlaylistsParameter;

            return await this.CallAsync<CYouTubePlaylistsGetRes>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }

        public async Task<object> GetPlaylistItems(string playlistId, string nextPageToken)
        {
            this.Endpoint = ApiEndpoint.OkYouTubeApiPlayListItems;

            // pageToken comes straight from the caller; passing the token from the previous page's
            // response moves on to the next page of up to 50 items.
            PlaylistItemsParameter = new CYouTubePlaylistItemsGetParam()
            {
                part = "snippet",
                maxResults = "50", // 50が最大値(デフォルト5)playlistItemsのみ
                playlistId = playlistId,
                key = "YOUR_YOUTUBE_API_KEY",
                order = "date",   // デフォルトはdate playlistItemsのみ
                pageToken = nextPageToken
            };

            this.SendParameter = PlaylistItemsParameter;

            return await this.CallAsync<CYouTubePlaylistItemsGetRes>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
