// Stands in for the app's server: the S3 file store (service and article JSON built from the store,
// images as one blank placeholder PNG), the web pages the app opens, the goods API, the tracking
// API and the two YouTube Data API paths (gaps/api.md §B-§F).
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using FenmeTra;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MideVo.ApiServer
{
    public static class Files
    {
        private static readonly string[] ImageTypes = { ".png", ".jpg", ".jpeg", ".gif", ".webp" };
        private static readonly Raw Placeholder = new Raw { Type = "image/png", Data = BlankPng() };

        public static void Map(WebApplication app, Store store)
        {
            void F(string method, string path, bool keyed, Func<Call, object> answer) => Call.Map(app, store, method, path, true, keyed, answer);

            //---------------
            // S3 (no headers; the app appends "?xyz" to image names, which is ignored)
            //---------------
            F("GET", "/s3/{**name}", false, c =>
            {
                string name = c.Http.GetRouteValue("name")?.ToString() ?? "";
                var svc = c.S.Services.Find(s => s.JsonFilename == name);
                if (svc != null)
                {
                    var json = JObject.FromObject(svc, JsonSerializer.Create(Store.Settings));
                    json.Remove("ServiceBarcodes");
                    return json;
                }
                var article = c.S.Articles.Find(a => a.ArticleFilename == name);
                if (article != null)
                {
                    return article;
                }
                if (ImageTypes.Contains(Path.GetExtension(name).ToLowerInvariant()))
                {
                    return Placeholder;
                }
                throw new ApiError(Result.HttpConnectNotFound, 404);
            });
            // WebURL0-9, screen, article, shop and goods pages
            F("GET", "/web/{name}.html", false, c =>
            {
                string name = c.Http.GetRouteValue("name")?.ToString() ?? "";
                string title = WebUtility.HtmlEncode(c.S.WebPages.TryGetValue(name, out var t) ? t : name);
                string html = $"<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>{title}</title></head>\n<body><h1>{title}</h1><p>{WebUtility.HtmlEncode(name)}.html</p></body></html>\n";
                return new Raw { Type = "text/html; charset=utf-8", Data = Encoding.UTF8.GetBytes(html) };
            });

            //---------------
            // goods by JAN: production path (no headers) and staging path (app headers)
            //---------------
            Func<Call, object> goods = c =>
            {
                var list = c.S.Goods.Where(g => g.Jan == c.Q("Jan")).Select(g => g.Item);
                return (c.QI("Top") > 0 ? list.Take(c.QI("Top")) : list).ToList();
            };
            F("GET", "/shop/goods/goodsapi.aspx", false, goods);
            F("GET", "/stg/shop/goods/goodsapi.aspx", true, goods);

            //---------------
            // tracking: one event a request, kept in Store.TrackingEvents
            //---------------
            F("POST", "/tracking", false, c =>
            {
                c.S.TrackingEvents.Add(JObject.Parse(c.Body));
                return new ApiOKRes { Status = "OK" };
            });

            //---------------
            // YouTube Data API v3: playlists of a channel, items of a playlist by page token
            //---------------
            F("GET", "/youtube/v3/playlists", false, c =>
            {
                // Unlike the YouTube Data API, this stub ignores the part and key parameters and
                // any page token, and it returns only the first page with no nextPageToken,
                // however many playlists the channel has.
                var lists = c.S.Playlists.Where(p => p.ChannelId == c.Q("channelId")).ToList();
                int per = Math.Clamp(c.QI("maxResults") > 0 ? c.QI("maxResults") : 5, 1, 50);
                return new CYouTubePlaylistsGetRes
                {
                    kind = "youtube#playlistListResponse",
                    pageInfo = new CPlaylistsPageInfo { totalResults = lists.Count, resultsPerPage = per },
                    items = lists.Take(per).Select(p => new CYouTubePlaylist
                    {
                        kind = "youtube#playlist",
                        id = p.Id,
                        snippet = new CPlaylistSnippet { publishedAt = p.PublishedAt.ToString("o"), channelId = p.ChannelId, title = p.Title, description = "", channelTitle = "", thumbnails = Thumbnail(p.Id) },
                    }).ToList(),
                };
            });
            F("GET", "/youtube/v3/playlistItems", false, c =>
            {
                var list = c.S.Playlists.Find(p => p.Id == c.Q("playlistId")) ?? throw new ApiError(Result.HttpConnectNotFound, 404);
                int per = Math.Clamp(c.QI("maxResults") > 0 ? c.QI("maxResults") : 5, 1, 50);
                string token = c.Q("pageToken");
                // Page tokens here are "P" followed by an item offset, so "P10" starts at the
                // eleventh item. The YouTube Data API issues opaque tokens and rejects unknown
                // ones, while any token this stub did not make simply starts at the first item.
                int start = token.StartsWith("P") && int.TryParse(token.Substring(1), out var n) ? Math.Max(0, n) : 0;
                // CYouTubePlaylistItemsGetRes (Data API v3 playlistItems list)
                return new
                {
                    kind = "youtube#playlistItemListResponse",
                    nextPageToken = start + per < list.Items.Count ? "P" + (start + per) : null,
                    prevPageToken = start > 0 ? "P" + Math.Max(0, start - per) : null,
                    pageInfo = new CPlaylistItemsPageInfo { totalResults = list.Items.Count, resultsPerPage = per },
                    items = list.Items.Skip(start).Take(per).Select((v, i) => new CYouTubePlaylistItem
                    {
                        kind = "youtube#playlistItem",
                        id = list.Id + "." + v.VideoId,
                        snippet = new CPlaylistItemsSnippet
                        {
                            publishedAt = list.PublishedAt.AddDays(start + i).ToString("o"), channelId = list.ChannelId, title = v.Title, description = "", channelTitle = "",
                            playlistId = list.Id, position = start + i, thumbnails = Thumbnail(v.VideoId), resourceId = new CPlaylistItemResourceId { kind = "youtube#video", videoId = v.VideoId },
                        },
                    }).ToList(),
                };
            });
        }

        private static CPlaylistItemThumbnails Thumbnail(string id) =>
            new CPlaylistItemThumbnails { medium = new CPlaylistItemThumbnailInfo { url = "/s3/yt_" + id + ".jpg", width = 320, height = 180 } };

        /// <summary>A 1x1 white PNG, made here rather than kept as a file.</summary>
        private static byte[] BlankPng()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A });
            void Chunk(string type, byte[] data)
            {
                var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
                png.Write(BigEndian((uint)data.Length));
                png.Write(body);
                uint crc = 0xFFFFFFFF;
                foreach (byte b in body)
                {
                    crc ^= b;
                    for (int k = 0; k < 8; k++)
                    {
                        crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                    }
                }
                png.Write(BigEndian(~crc));
            }
            // width 1, height 1, 8-bit RGB
            Chunk("IHDR", BigEndian(1).Concat(BigEndian(1)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                z.Write(new byte[] { 0, 0xFF, 0xFF, 0xFF });
            }
            Chunk("IDAT", pixels.ToArray());
            Chunk("IEND", new byte[0]);
            return png.ToArray();
        }

        private static byte[] BigEndian(uint v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
    }
}
