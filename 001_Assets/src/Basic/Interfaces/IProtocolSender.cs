namespace Basic.Interfaces
{
    // Sends packages for ProtocolManager when set as its offlineSender (queues them while the socket is down).
    public interface IProtocolSender
    {
        bool existUnsendPkg { get; }

        void Send(int code, object data);

        void ReSend();

        void Clear();
    }
}
