namespace Basic.Net.Sockets
{
    // A client-to-server payload: the code, then the body that PackageConverter writes after it.
    public class PackageOut : ByteBuffer
    {
        public readonly int code;

        public PackageOut(int code)
        {
            this.code = code;
            Basic.Net.Protocol.PackageConverter.ObjectToPackage(code, this);
        }
    }
}
