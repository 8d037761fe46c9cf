/*
 * Request and reply that send a card number and mail address and receive a PasswordSalt; only the
 * app and OS versions are Required.
 */
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TOkV1MemberSaltParam
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }

        public string CardNumber { get; set; }

        public string MailAddress { get; set; }
    }

    public class TOkV1MemberSaltRes
    {
        public string PasswordSalt { get; set; }
    }
}
