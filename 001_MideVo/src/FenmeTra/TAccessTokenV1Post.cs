/*
 * Request and reply for getting an access token from a shop key and secret. All four request
 * fields are marked Required for validation, and the reply returns the token together with a
 * terminal id.
 */
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TAccessTokenV1PostParam
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }

        [Required]
        public int V1ShopKey { get; set; }

        [Required]
        public string V1ShopSecret { get; set; }
    }

    public class TAccessTokenV1PostRes
    {
        public string AccessToken { get; set; }

        public int TerminalId { get; set; }
    }
}
