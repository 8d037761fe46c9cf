/*
 * Shapes for a balance lookup by scanned barcode. The request needs the app version, OS version
 * and barcode, and the scan time is optional. The reply describes the member, their rank, totals
 * and a list of point types, and each point type is split into balances with optional expiry
 * dates. A second reply class adds operation counts. TCoupon, a scanned coupon barcode with its
 * scan time, lives here but is used by the operation post requests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TBalance
    {
        public DateTime? Expire { get; set; }

        public int Balance { get; set; }
    }

    public class TPointType
    {
        public string PointName { get; set; }

        public DateTime? NextExpire { get; set; }

        public int Balance { get; set; }

        public IsAvailable IsAvailable { get; set; }

        /// <summary>
        /// Per-expiry breakdown of this point type; because Expire is nullable, an entry may have
        /// no expiry date.
        /// </summary>
        public List<TBalance> Balances { get; set; }
    }

    public class TBalanceGetParam
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }

        [Required]
        public string Barcode { get; set; }

        /// <summary>
        /// Nullable and not marked Required, so the scan time may be left out of the request.
        /// </summary>
        public DateTime? ScanAt { get; set; }
    }

    public class TBalanceGetRes
    {
        public string MemberNumber { get; set; }

        public IsOneTime IsOneTime { get; set; }

        public int AvailableBalance { get; set; }

        public int TotalBalance { get; set; }

        public int Rank { get; set; }

        public string RankName { get; set; }

        public string Name { get; set; }

        public string NameKana { get; set; }

        public int DiscTotalPoint { get; set; }

        public int DiscTotalAmount { get; set; }

        public DateTime? DiscExpire { get; set; }

        public int RankupPoint { get; set; }

        public int RankupAmount { get; set; }

        public List<TPointType> PointTypes { get; set; }

        public List<string> ExtraMessages { get; set; }

        public List<string> DescMessages { get; set; }

        public string PopUpMessage1 { get; set; }

        public string PopUpMessage2 { get; set; }
    }

    /// <summary>
    /// Has the same fields as TBalanceGetRes plus DiscOperationCount and RankupOperationCount, so
    /// when a shared field changes in one class, change it in the other as well.
    /// </summary>
    public class TBalanceGetRes2
    {
        public string MemberNumber { get; set; }

        public IsOneTime IsOneTime { get; set; }

        public int AvailableBalance { get; set; }

        public int TotalBalance { get; set; }

        public int Rank { get; set; }

        public string RankName { get; set; }

        public string Name { get; set; }

        public string NameKana { get; set; }

        public int DiscTotalPoint { get; set; }

        public int DiscTotalAmount { get; set; }

        public int DiscOperationCount { get; set; }

        public DateTime? DiscExpire { get; set; }

        public int RankupPoint { get; set; }

        public int RankupAmount { get; set; }

        public int RankupOperationCount { get; set; }

        public List<TPointType> PointTypes { get; set; }

        public List<string> ExtraMessages { get; set; }

        public List<string> DescMessages { get; set; }

        public string PopUpMessage1 { get; set; }

        public string PopUpMessage2 { get; set; }
    }


    /// <summary>
    /// Unlike the nullable scan times in the request classes, ScanAt here is a plain DateTime, so
    /// an unset value reads as DateTime.MinValue.
    /// </summary>
    public class TCoupon
    {
        public string CouponBarcode { get; set; }

        public DateTime ScanAt { get; set; }
    }
}
