/*
 * Carries a single Status string as a response payload.
 */
using System;
namespace FenmeTra
{
    public class ApiOKRes
    {
        public String Status { get; set; }
    }
}
