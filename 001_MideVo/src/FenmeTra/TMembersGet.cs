/*
 * Request and reply for a member search. The request takes a member number, kana names and a phone
 * number as criteria, and none of them is Required. The reply lists matching members in Members,
 * and each entry carries kanji names alongside those same criteria fields.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TMembersGetParam
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }
        
        /// <summary>
        /// All four criteria are optional strings; the code here does not state which combination
        /// the search needs.
        /// </summary>
        public string MemberNumber { get; set; }

        public string LastnameKana { get; set; }

        public string FirstnameKana { get; set; }

        public string Tel { get; set; }
    }

    public class TMembersGetRes
    {
        public List<TMemberInfo> Members { get; set; }
    }

    /// <summary>
    /// One member found by the search: the same criteria fields, plus the name.
    /// </summary>
    public class TMemberInfo
    {
        public string MemberNumber { get; set; }

        public string Lastname { get; set; }

        public string Firstname { get; set; }

        public string LastnameKana { get; set; }

        public string FirstnameKana { get; set; }

        public string Tel { get; set; }
    }
}
