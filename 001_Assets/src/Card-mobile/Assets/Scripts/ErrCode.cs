// Error codes of the server's replies.
public enum ErrCode
{
    EC_Success = 0,
}
