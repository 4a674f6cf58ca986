// Stand-in for UnityEngine (Unity's engine, which can't be had here): Resources, reading 001_Assets/Resources, and the assets it returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();
        static readonly string[] TextExts = { ".txt", ".json", ".bytes", ".xml", ".csv", "" };
        static readonly string[] ImageExts = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif" };
        static readonly string[] AudioExts = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                GameObject go = Load<GameObject>(path);
                return go == null ? null : go.GetComponent(systemTypeInstance);
            }
            string key = systemTypeInstance.FullName + ":" + path.ToLowerInvariant();
            if (_cache.TryGetValue(key, out Object cached) && cached != null) return cached;
            Object o = Find(path, systemTypeInstance);
            if (o != null) _cache[key] = o;
            return o;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> found = new List<Object>();
            string dir = Resolve(path);
            if (dir == null || !Directory.Exists(dir)) return found.ToArray();
            HashSet<string> names = new HashSet<string>();
            foreach (string file in Directory.GetFiles(dir))
            {
                if (file.EndsWith(".meta")) continue;
                string name = Path.GetFileName(file);
                int dot = name.IndexOf('.');
                if (dot > 0) name = name.Substring(0, dot);
                if (!names.Add(name)) continue;
                Object o = Load((path.Length > 0 ? path.TrimEnd('/') + "/" : "") + name, systemTypeInstance);
                if (o != null) found.Add(o);
            }
            return found.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        public static void UnloadAsset(Object assetToUnload) { }

        internal static void Clear() { _cache.Clear(); }

        // The path under the resources folder, each part matched without regard to case as Unity does.
        static string Resolve(string path)
        {
            string current = EngineLoop.resourcesPath;
            foreach (string part in path.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!Directory.Exists(current)) return null;
                string next = Path.Combine(current, part);
                if (!Directory.Exists(next) && !File.Exists(next))
                {
                    foreach (string entry in Directory.GetFileSystemEntries(current))
                        if (string.Equals(Path.GetFileName(entry), part, StringComparison.OrdinalIgnoreCase)) { next = entry; break; }
                }
                current = next;
            }
            return current;
        }

        static string FindFile(string full, string[] exts)
        {
            string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string ext in exts)
            {
                string p = full + ext;
                if (File.Exists(p)) return p;
                foreach (string file in Directory.GetFiles(dir))
                    if (string.Equals(Path.GetFileName(file), name + ext, StringComparison.OrdinalIgnoreCase)) return file;
            }
            return null;
        }

        static Object Find(string path, Type type)
        {
            string full = Resolve(path);
            if (full == null) return null;
            string file;
            if (type.IsAssignableFrom(typeof(GameObject)) && (file = FindFile(full, new[] { ".prefab.json" })) != null)
                return LoadPrefab(file, AssetName(file, full));
            if (type.IsAssignableFrom(typeof(TextAsset)) && (file = FindFile(full, TextExts)) != null && !Directory.Exists(file))
                return new TextAsset(AssetName(file, full), File.ReadAllBytes(file));
            if ((type == typeof(Object) || typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite)) && (file = FindFile(full, ImageExts)) != null)
                return Named(type == typeof(Sprite) ? new Sprite() : type == typeof(Object) || type == typeof(Texture) ? new Texture2D(2, 2) : (Object)Activator.CreateInstance(type, true), AssetName(file, full));
            if (typeof(AudioClip).IsAssignableFrom(type) && (file = FindFile(full, AudioExts)) != null)
                return Named(new AudioClip(), AssetName(file, full));
            if (typeof(Material).IsAssignableFrom(type) && (file = FindFile(full, new[] { ".mat" })) != null)
                return Named(new Material((Shader)null), AssetName(file, full));
            return null;
        }

        // The asset's name as the file spells it.
        static string AssetName(string file, string full) { return Path.GetFileName(file).Substring(0, Path.GetFileName(full).Length); }

        static Object Named(Object o, string name)
        {
            o.name = name;
            return o;
        }

        // A prefab: a template GameObject outside the scene, named after the file. Its configuration is read by a later step.
        static GameObject LoadPrefab(string file, string name)
        {
            return new GameObject(name, true);
        }
    }

    public class TextAsset : Object
    {
        byte[] _bytes;
        string _text;

        public TextAsset() : this("") { }

        public TextAsset(string text)
        {
            _text = text ?? "";
            _bytes = Encoding.UTF8.GetBytes(_text);
        }

        internal TextAsset(string name, byte[] bytes)
        {
            _name = name;
            _bytes = bytes;
        }

        public string text
        {
            get
            {
                if (_text == null)
                    using (StreamReader reader = new StreamReader(new MemoryStream(_bytes), Encoding.UTF8, true)) _text = reader.ReadToEnd();
                return _text;
            }
        }

        public byte[] bytes { get { return _bytes; } }

        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get { return 0f; } }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        [SerializeField] Color _color = Color.white;

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            _color = source._color;
            mainTexture = source.mainTexture;
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Color color { get { return _color; } set { _color = value; } }
    }

    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
}
