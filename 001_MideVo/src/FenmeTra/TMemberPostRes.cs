/*
 * Reply with a member number and a DiscExpire that is a string here, not a DateTime.
 */
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TMemberPostRes
    {
        public string MemberNumber { get; set; }

        public string DiscExpire { get; set; }
    }
}
