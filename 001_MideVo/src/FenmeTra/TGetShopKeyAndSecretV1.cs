/*
 * Request and reply that exchange a terminal id, PIN and terminal GUID, all Required, for shop
 * credentials and a subdomain. ShopKey and ShopSecret in the reply have the same types as the
 * V1ShopKey and V1ShopSecret that TAccessTokenV1PostParam requires.
 */
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TGetShopKeyAndSecretV1Param
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }

        [Required]
        public int TerminalId { get; set; }

        [Required]
        public string Pin { get; set; }

        [Required]
        public string TermGuid { get; set; }
    }

    public class TGetShopKeyAndSecretV1Res
    {
        public int ShopKey { get; set; }

        public string ShopSecret { get; set; }

        public string ShopNumber { get; set; }

        public int TermKey { get; set; }

        public string SubDomain { get; set; }
    }
}
