namespace NetProtocol
{
    // The error code of a server reply: 0 when the request went through.
    public enum ErrorCode
    {
        PTE_NONE = 0,
    }
}
