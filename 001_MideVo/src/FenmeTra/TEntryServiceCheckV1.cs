/*
 * Request and reply that check a card number against a service id. ToRegistration is sent as an
 * int, and the only result is the int RegisterFlag.
 */
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TEntryServiceCheckV1Param
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }

        public int ServiceId { get; set; }

        public string CardNumber { get; set; }

        public int ToRegistration { get; set; }
    }

    public class TEntryServiceCheckV1Res
    {
        public int RegisterFlag { get; set; }
    }
}
