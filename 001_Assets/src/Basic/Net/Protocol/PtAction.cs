namespace Basic.Net.Protocol
{
    // Listener of a reply that has no body.
    public delegate void PtAction(int errCode);

    // Listener of a reply whose body is a T.
    public delegate void PtAction<T>(int errCode, T down);
}
