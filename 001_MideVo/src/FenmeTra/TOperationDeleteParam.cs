/*
 * Request for deleting an operation. It is identified by a long HistoryId of the same type that
 * TOperationPostRes returns, and also carries a receipt number, CancelMode and EmployeeId.
 */
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TOperationDeleteParam
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }
        
        public int CancelMode { get; set; }

        public long HistoryId { get; set; }

        public string ReceiptNumber { get; set; }

        public int EmployeeId { get; set; }
    }
}
