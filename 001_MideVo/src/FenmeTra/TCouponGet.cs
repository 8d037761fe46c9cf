/*
 * Request and reply for looking up a coupon by barcode and getting back its title; only the app
 * and OS version fields are Required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TCouponGetParam
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }

        public string Barcode { get; set; }

        /// <summary>
        /// Non-nullable, so an unset scan time is sent as DateTime.MinValue.
        /// </summary>
        public DateTime ScanAt { get; set; }
    }

    public class TCouponGetRes
    {
        public string Title { get; set; }
    }
}
