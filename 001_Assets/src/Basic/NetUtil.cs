using System.Net;
using System.Net.Sockets;

namespace Basic
{
    public static class NetUtil
    {
        // An address as it is, or the first IPv4 address that DNS gives for a host name.
        public static string GetIPByDns(string host)
        {
            if (IPAddress.TryParse(host, out _))
            {
                return host;
            }
            foreach (IPAddress a in Dns.GetHostAddresses(host))
            {
                if (a.AddressFamily == AddressFamily.InterNetwork)
                {
                    return a.ToString();
                }
            }
            // With no IPv4 address among the results, the host name comes back as it was given.
            return host;
        }
    }
}
