/*
 * Request and response shapes for the YouTube Data API playlistItems list call. The request holds
 * every query value as a string, maxResults included. A caller pages by copying a response's
 * nextPageToken into the next request's pageToken, repeating until that token comes back empty.
 * Each returned item nests a snippet carrying its position, thumbnails and a resourceId, whose
 * videoId names the video behind the playlist entry.
 */
using System.Collections.Generic;

namespace FenmeTra
{
    public class CYouTubePlaylistItemsGetParam
    {
        public string part { get; set; }

        public string maxResults { get; set; }

        public string playlistId { get; set; }

        public string key { get; set; }

        public string order { get; set; }

        /// <summary>
        /// Leave null for the first page, then set it to the previous response's nextPageToken to
        /// fetch the following page.
        /// </summary>
        public string pageToken { get; set; }
    }

    /// <summary>
    /// Response of the playlistItems list call; an empty nextPageToken means the last page.
    /// </summary>
    public class CYouTubePlaylistItemsGetRes
    {
        public string kind { get; set; }

        public string etag { get; set; }

        public string nextPageToken { get; set; }

        public string prevPageToken { get; set; }

        public List<CYouTubePlaylistItem> items { get; set; }

        public CPlaylistItemsPageInfo pageInfo { get; set; }
    }

    public class CPlaylistItemsPageInfo
    {
        public int totalResults { get; set; }

        public int resultsPerPage { get; set; }
    }

    public class CYouTubePlaylistItem
    {
        public string kind { get; set; }

        public string etag { get; set; }

        public string id { get; set; }

        public CPlaylistItemsSnippet snippet { get; set; }
    }

    public class CPlaylistItemThumbnails
    {
        /// <summary>
        /// Only the medium thumbnail size has a property here; CPlaylistSnippet reuses this same
        /// type.
        /// </summary>
        public CPlaylistItemThumbnailInfo medium { get; set; }
    }

    public class CPlaylistItemThumbnailInfo
    {
        public string url { get; set; }

        public int width { get; set; }

        public int height { get; set; }
    }

    public class CPlaylistItemResourceId
    {
        public string kind { get; set; }

        public string videoId { get; set; }
    }

    public class CPlaylistItemsSnippet
    {
        public string publishedAt { get; set; }

        public string channelId { get; set; }

        public string title { get; set; }

        public string description { get; set; }

        public string channelTitle { get; set; }

        public string playlistId { get; set; }

        /// <summary>
        /// Position of the entry within its playlist, as returned in the snippet.
        /// </summary>
        public int position { get; set; }

        public CPlaylistItemThumbnails thumbnails { get; set; }

        public CPlaylistItemResourceId resourceId { get; set; }
    }
}
