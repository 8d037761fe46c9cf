/*
 * Request and reply that send a barcode and get back a member number together with an int
 * IsNewMember flag; the barcode is not Required.
 */
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TMemberFor13PostParam
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }

        public string Barcode { get; set; }
    }

    public class TMemberFor13PostRes
    {
        public string MemberNumber { get; set; }

        public int IsNewMember { get; set; }
    }
}
