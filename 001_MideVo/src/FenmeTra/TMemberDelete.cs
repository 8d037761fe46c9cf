/*
 * Request and reply for deleting a member by member number. The reply carries only a Status
 * string, and only the version fields are Required.
 */
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TMemberDeleteParam
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }

        public string MemberNumber { get; set; }
    }

    public class TMemberDeleteRes
    {
        public string Status { get; set; }
    }
}
