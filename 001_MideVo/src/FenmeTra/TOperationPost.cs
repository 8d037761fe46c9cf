/*
 * Request and reply shapes for posting an operation tied to a receipt and a member barcode, with
 * tax-split amounts, points to add or use, discount codes and scanned coupons.
 * TOperationPostParam2 repeats every field of TOperationPostParam and adds seven nullable fields:
 * a minor version, a price and five per-rank point rates. Convert1 turns a TOperationPostParam2
 * back into the base request. The replies report the stored history id, the points added, the rank
 * before and after, balances and receipt messages. TOperationPostRes2 adds operation counts and
 * rank details.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    /// <summary>
    /// Base request; Receipt is Required along with the two version fields, and every other field
    /// is optional.
    /// </summary>
    public class TOperationPostParam
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }

        [Required]
        public string Receipt { get; set; }

        public OperationType OperationType { get; set; }

        public string Barcode { get; set; }

        /// <summary>
        /// Nullable, unlike the non-nullable ScanAt on each TCoupon in Coupons.
        /// </summary>
        public DateTime? ScanAt { get; set; }

        public string TargetReceipt { get; set; }

        public int AmountIntaxForp { get; set; }

        public int AmountWotaxForp { get; set; }

        public int AmountIntaxNotp { get; set; }

        public int AmountWotaxNotp { get; set; }

        public int AddPoint { get; set; }

        public int UsePoint { get; set; }

        public int EmployeeId { get; set; }

        public ForceUse ForceUse { get; set; }

        /// <summary>
        /// Both lists are plain references, so null and empty are different states for whatever
        /// reads them.
        /// </summary>
        public List<string> DiscountCodes { get; set; }

        public List<TCoupon> Coupons { get; set; }
    }

    public class TOperationPostParam2
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }

        [Required]
        public string Receipt { get; set; }

        public OperationType OperationType { get; set; }

        public string Barcode { get; set; }

        public DateTime? ScanAt { get; set; }

        public string TargetReceipt { get; set; }

        public int AmountIntaxForp { get; set; }

        public int AmountWotaxForp { get; set; }

        public int AmountIntaxNotp { get; set; }

        public int AmountWotaxNotp { get; set; }

        public int AddPoint { get; set; }

        public int UsePoint { get; set; }

        public int EmployeeId { get; set; }

        public ForceUse ForceUse { get; set; }

        public List<string> DiscountCodes { get; set; }

        public List<TCoupon> Coupons { get; set; }

        /// <summary>
        /// These seven nullable fields exist only on this class, and null means not supplied.
        /// </summary>
        public int? V1ApiMinorVersion { get; set; }

        public int? Price { get; set; }

        public double? PointRateRank01 { get; set; }

        public double? PointRateRank02 { get; set; }

        public double? PointRateRank03 { get; set; }

        public double? PointRateRank04 { get; set; }

        public double? PointRateRank05 { get; set; }

        /// <summary>
        /// Builds a new TOperationPostParam by assigning all 17 of its fields from this object.
        /// V1ApiMinorVersion, Price and the five PointRateRank values are dropped. DiscountCodes
        /// and Coupons are assigned by reference, so both objects share the same list instances,
        /// and adding a coupon through one is visible through the other. If a field is added to
        /// both classes without adding it here, it is silently left at its default in the converted
        /// request.
        /// </summary>
        public TOperationPostParam Convert1()
        {
            return new TOperationPostParam
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                Receipt = Receipt,
                OperationType = OperationType,
                Barcode = Barcode,
                ScanAt = ScanAt,
                TargetReceipt = TargetReceipt,
                AmountIntaxForp = AmountIntaxForp,
                AmountWotaxForp = AmountWotaxForp,
                AmountIntaxNotp = AmountIntaxNotp,
                AmountWotaxNotp = AmountWotaxNotp,
                AddPoint = AddPoint,
                UsePoint = UsePoint,
                EmployeeId = EmployeeId,
                ForceUse = ForceUse,
                DiscountCodes = DiscountCodes,
                Coupons = Coupons
            };
        }
    }

    /// <summary>
    /// Reply to an operation post. HistoryId is the long value that TOperationDeleteParam takes,
    /// and BeforeRank with BeforeRankName sits beside Rank with RankName, so a caller can compare
    /// the rank before and after the operation.
    /// </summary>
    public class TOperationPostRes
    {
        public long HistoryId { get; set; }

        public int AddPoint { get; set; }

        public int BeforeRank { get; set; }

        public string BeforeRankName { get; set; }

        public string MemberNumber { get; set; }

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

        public List<string> ReceiptMessages { get; set; }

    }

    /// <summary>
    /// Superset of TOperationPostRes that adds DiscOperationCount, RankupOperationCount and the
    /// four rank fields at the end. Nothing here converts between the two replies.
    /// </summary>
    public class TOperationPostRes2
    {
        public long HistoryId { get; set; }

        public int AddPoint { get; set; }

        public int BeforeRank { get; set; }

        public string BeforeRankName { get; set; }

        public string MemberNumber { get; set; }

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

        public List<string> ReceiptMessages { get; set; }


        /// <summary>
        /// RankEnabled and RankIsMax are ints rather than bools, and Rate is a double, like the
        /// PointRateRank inputs of TOperationPostParam2.
        /// </summary>
        public int RankEnabled { get; set; }

        public int RankIsMax { get; set; }

        public int RankCount { get; set; }

        public double Rate { get; set; }

    }
}
