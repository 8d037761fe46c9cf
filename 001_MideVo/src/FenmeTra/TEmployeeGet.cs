/*
 * Request and reply that resolve a scanned employee barcode to an employee id, code and name; the
 * barcode itself is not marked Required.
 */
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TEmployeeGetParam
    {
        [Required]
        public string AppVersion { get; set; }

        [Required]
        public string OsVersion { get; set; }

        public string EmployeeBarcode { get; set; }
    }

    public class TEmployeeGetRes
    {
        public int EmployeeId  { get; set; }

        public string EmployeeCode { get; set; }

        public string EmployeeName { get; set; }
    }
}
