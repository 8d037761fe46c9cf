/*
 * Reply type whose only field is a Status string, left as text.
 */
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public class TMemberPutRes
    {
        public string Status { get; set; }
    }
}
