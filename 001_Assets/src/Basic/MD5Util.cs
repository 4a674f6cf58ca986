using System.Security.Cryptography;
using System.Text;

namespace Basic
{
    // The MD5 of a text (UTF-8) as hex digits, lower or upper case.
    public static class MD5Util
    {
        public static string Encrypt(string text, bool isLower)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                sb.Append(b.ToString(isLower ? "x2" : "X2"));
            }
            return sb.ToString();
        }
    }
}
