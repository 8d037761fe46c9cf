/*
 * Request and response shapes for the YouTube Data API playlists list call, filtered by channelId.
 * Neither the request nor the response has a page token field, so these types capture only the
 * playlists returned in a single response.
 */
using System.Collections.Generic;

namespace FenmeTra
{
    public class CYouTubePlaylistsGetParam
    {
        public string part { get; set; }

        public string channelId { get; set; }

        public string key { get; set; }
    }

    public class CYouTubePlaylistsGetRes
    {
        public string kind { get; set; }

        public string etag { get; set; }

        public List<CYouTubePlaylist> items { get; set; }

        public CPlaylistsPageInfo pageInfo { get; set; }
    }

    public class CPlaylistsPageInfo
    {
        public int totalResults { get; set; }

        public int resultsPerPage { get; set; }
    }

    public class CYouTubePlaylist
    {
        public string kind { get; set; }

        public string etag { get; set; }

        public string id { get; set; }

        public CPlaylistSnippet snippet { get; set; }
    }

    public class CPlaylistSnippet
    {
        public string publishedAt { get; set; }

        public string channelId { get; set; }

        public string title { get; set; }

        public string description { get; set; }

        public string channelTitle { get; set; }

        /// <summary>
        /// Reuses the thumbnail type from the playlist items file, so a change there also changes
        /// this shape.
        /// </summary>
        public CPlaylistItemThumbnails thumbnails { get; set; }
    }
}
