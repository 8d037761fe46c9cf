using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.IO;
using Xamarin.Forms;
using Prism.Ioc;

namespace MideVo.Utilities
{
    /// <summary>
    /// Downloads one image to a platform folder and reports where it is: the constructor derives
    /// the URL, file name and local path, DownloadFileIfNeedAsync skips the download when the file
    /// already exists, and DownloadFileAsync streams the response into FilePath. FilePath is what
    /// callers read afterwards: a full path, null, or an error image name.
    /// </summary>
    public class CfHttpClientForImageDownload : HttpClient
    {
        public string DownloadUri = "";
        public string FileName = "";
        public string SaveFileName = "";
        public string FilePath = "";

        public CfHttpClientForImageDownload(string baseAddress, string filePath, string prefix = "")
        {
            this.DownloadUri = baseAddress + filePath;
            // Taken before the query string is appended, so the name carries no "?" suffix.
            this.FileName = System.IO.Path.GetFileName(this.DownloadUri);
            // Three hex characters from a new GUID's 32-digit N form; for example "a1b" makes the
            // URL end in "a.png?a1b".
            string guid = Guid.NewGuid().ToString("N").Substring(0, 3);
            this.DownloadUri = this.DownloadUri + "?" + guid; // キャッシュされないように

            this.SaveFileName = this.FileName;
            // With prefix "thumb" and file "a.png" the saved name is "thumb-a.png"; with no prefix
            // it stays "a.png".
            if (prefix != "")
                this.SaveFileName = prefix + "-" + FileName;

            var folder = DependencyService.Get<IPlatformService>().FolderPath;
            this.FilePath = System.IO.Path.Combine(folder, this.SaveFileName);
        }

        public bool DownloadFileExists()
        {
            if (string.IsNullOrEmpty(this.FileName))
                return false;

            // すでにダウンロード済のファイルだったら
            if (System.IO.File.Exists(this.FilePath))
            {
                return true;
            }

            return false;
        }

        /**
         * 画像の表示に必要な場合のみ使用する
         * 失敗した場合はエラー画像のファイル名を設定する
         */
        public async Task DownloadFileIfNeedAsync()
        {
            if (string.IsNullOrEmpty(this.FileName))
            {
                this.FilePath = null;
            }
            else  if (this.DownloadFileExists() == false)
            {
                if (await this.DownloadFileAsync().ConfigureAwait(false) == false)
                {
                    // A bare file name, not a path inside the download folder.
                    this.FilePath = "NoImageEmpty.png";
                }
            }
        }

        public async Task<bool> DownloadFileAsync()
        {
            try
            {
                // ResponseHeadersRead returns once headers arrive, so the body is streamed below
                // rather than buffered first.
                HttpResponseMessage response = await this.GetAsync(this.DownloadUri, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);

                // Any status other than 200, including other 2xx codes, counts as failure.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    return false;
                }

                // すでにダウンロード済のファイルだったら
                if (System.IO.File.Exists(this.FilePath))
                {
                    // The file may have been written since the earlier check; it is kept and no
                    // bytes are written.
                    return true;
                }

                try
                {
                    using (var fileStream = System.IO.File.Create(this.FilePath))
                    {
                        using (var stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                        {
                            stream.CopyTo(fileStream);
                            fileStream.Flush();
                        }
                    }
                }
                catch (Exception)
                {
                    // Removes the partial file so a later DownloadFileExists does not treat it as
                    // complete, then rethrows into the outer catch, which returns false.
                    System.IO.File.Delete(this.FilePath);
                    throw;
                }

                return true;
            }
            catch (System.Net.WebException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
