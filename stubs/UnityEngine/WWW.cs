// Stand-in for UnityEngine (Unity's engine, which can't be had here): WWW, reading local files only (no network here).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        readonly byte[] _bytes = new byte[0];

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                error = "no network here";
                return;
            }
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(7)) : url;
            if (File.Exists(path)) _bytes = File.ReadAllBytes(path);
            else error = "Couldn't open file " + path;
        }

        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public string text { get { return Encoding.UTF8.GetString(_bytes); } }

        public Texture2D texture
        {
            get
            {
                if (error != null) return null;
                // A blank 2x2 texture named after the file is returned, not the decoded image
                // Unity would give.
                Texture2D t = new Texture2D(2, 2);
                t.name = Path.GetFileNameWithoutExtension(url);
                return t;
            }
        }

        public void Dispose() { }
    }
}
