/*
 * Request for member authentication by mail address and password, sent with the client IP; only
 * the app and OS versions are Required.
 */
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TMemberAuthParam
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }

        public string MailAddress { get; set; }

        public string SpPassword { get; set; }

        public string IpAddress { get; set; }
    }
}
