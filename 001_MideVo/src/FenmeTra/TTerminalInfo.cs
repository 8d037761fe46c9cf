/*
 * Request and reply shapes for authenticating a terminal with its id and PIN, plus a delete
 * request that carries only the app and OS versions. There are two replies: TTerminalAuth2PostRes
 * adds V1TermSecret and IsRegEmployee to the access token, shop name and terminal name.
 */
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TTerminalAuthPostParam
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }

        /// <summary>
        /// Not marked Required, unlike Pin, so an unset id reaches validation as zero.
        /// </summary>
        public int TerminalId { get; set; }

        [Required]
        public string Pin { get; set; }

        /// <summary>
        /// Optional V1 terminal name and GUID.
        /// </summary>
        public string V1TermName { get; set; }

        public string V1TermGuid { get; set; }
    }

    public class TTerminalAuthPostRes
    {
        public string AccessToken { get; set; }

        public string ShopName { get; set; }

        public string TerminalName { get; set; }
    }

    public class TTerminalAuth2PostRes
    {
        public string AccessToken { get; set; }

        public string ShopName { get; set; }

        public string TerminalName { get; set; }

        public string V1TermSecret { get; set; }

        public IsRegEmployee IsRegEmployee { get; set; }
    }

    public class TTerminalAuthDeleteParam
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }
    }
}
