/*
 * Request and reply that send a mail address and receive a SpPasswordSalt string; only the version
 * fields are Required.
 */
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TMemberSaltParam
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }

        public string MailAddress { get; set; }
    }

    public class TMemberSaltRes
    {
        public string SpPasswordSalt { get; set; }
    }
}
