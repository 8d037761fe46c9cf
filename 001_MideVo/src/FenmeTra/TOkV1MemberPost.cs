/*
 * Request and reply that send a card number, mail address, password and client IP, and receive a
 * member number, kana and kanji names and a zip code. The password field is named Password here,
 * whereas TMemberAuthParam uses SpPassword.
 */
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TOkV1MemberPostParam
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }

        public string CardNumber { get; set; }

        public string MailAddress { get; set; }

        public string Password { get; set; }

        public string IpAddress { get; set; }
    }

    public class TOkV1MemberPostRes
    {
        public string MemberNumber { get; set; }

        public string LastNameKana { get; set; }

        public string FirstNameKana { get; set; }

        public string LastNameKanji { get; set; }

        public string FirstNameKanji { get; set; }

        public string ZipCode { get; set; }
    }
}
