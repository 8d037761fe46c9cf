/*
 * Request and reply for a login that exchanges an external id and a PIN for an access token,
 * reporting the outcome through Result, ErrorCode and Message.
 */
namespace FenmeTra
{
    public class SCooperationLoginPutParam
    {
        public int ExternalId { get; set; }

        public string Pin { get; set; }
    }

    public class SCooperationLoginPutRes
    {
        public bool Result { get; set; }

        public int ErrorCode { get; set; }

        public string AccessToken { get; set; }

        public string Message { get; set; }
    }
}
