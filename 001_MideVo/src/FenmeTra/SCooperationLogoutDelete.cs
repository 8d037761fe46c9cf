/*
 * Request and reply for a logout that sends an access token, such as the one from
 * SCooperationLoginPutRes, and gets back Result, ErrorCode and Message.
 */
namespace FenmeTra
{
    public class SCooperationLogoutDeleteParam
    {
        public string AccessToken { get; set; }
    }

    public class SCooperationLogoutDeleteRes
    {
        public bool Result { get; set; }

        public int ErrorCode { get; set; }

        public string Message { get; set; }
    }
}
