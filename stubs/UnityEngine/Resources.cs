// Stand-in for UnityEngine (Unity's engine, which can't be had here): Resources, reading 001_Assets/Resources, and the assets it returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();
        static readonly string[] TextExts = { ".txt", ".json", ".bytes", ".xml", ".csv", "" };
        static readonly string[] ImageExts = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif" };
        static readonly string[] AudioExts = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                GameObject go = Load<GameObject>(path);
                return go == null ? null : go.GetComponent(systemTypeInstance);
            }
            // The key includes the requested type's full name, so loading one file as two types
            // gives two separate objects here. Unity hands back the same loaded asset for each.
            string key = systemTypeInstance.FullName + ":" + path.ToLowerInvariant();
            if (_cache.TryGetValue(key, out Object cached) && cached != null) return cached;
            Object o = Find(path, systemTypeInstance);
            if (o != null) _cache[key] = o;
            return o;
        }

        /// <summary>
        /// This frees nothing and keeps every cached asset. Unity unloads assets that nothing
        /// references any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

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
            // An image yields only an empty object: a Texture is a 2 by 2 Texture2D whatever the
            // file's size, with no pixels read, and a Sprite holds nothing. Unity gives the
            // imported image.
            if ((type == typeof(Object) || typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite)) && (file = FindFile(full, ImageExts)) != null)
                return Named(type == typeof(Sprite) ? new Sprite() : type == typeof(Object) || type == typeof(Texture) ? new Texture2D(2, 2) : (Object)Activator.CreateInstance(type, true), AssetName(file, full));
            if (typeof(AudioClip).IsAssignableFrom(type) && (file = FindFile(full, AudioExts)) != null)
                return Named(new AudioClip(), AssetName(file, full));
            // The material gets a null shader and the .mat file's content is never read. In Unity
            // a loaded material keeps the shader and properties it was saved with.
            if (typeof(Material).IsAssignableFrom(type) && (file = FindFile(full, new[] { ".mat" })) != null)
                return Named(new Material(null), AssetName(file, full));
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract && (file = FindFile(full, new[] { ".asset.json" })) != null)
                return Named(LoadAsset(file, type), AssetName(file, full));
            return null;
        }

        // The asset's name as the file spells it.
        static string AssetName(string file, string full) { return Path.GetFileName(file).Substring(0, Path.GetFileName(full).Length); }

        static Object Named(Object o, string name)
        {
            o.name = name;
            return o;
        }

        // A prefab: a template GameObject outside the scene, built from its file:
        // {"active": bool, "tag": "MainCamera", "position": [x, y, z], "components": ["Type" or {"type": "Type", "fields": {"name": value}}], "children": [{"name": "x", ...}]}.
        // A Component/GameObject field (or a list or array of them) given as a path string ("" the root, "A/B" a child)
        // refers to that object of the prefab, or to its component of the field's type.
        // The components' Component/GameObject fields left unset get blank placeholders, as for any component;
        // their lists, arrays and [Serializable] class fields left unset are empty or new, as Unity gives them.
        static GameObject LoadPrefab(string file, string name)
        {
            List<Action<GameObject>> references = new List<Action<GameObject>>();
            GameObject root;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                root = BuildPrefab(doc.RootElement, name, null, references);
            // in build order, each component's given fields, then its placeholders; a path to a placeholder made later is
            // set once every placeholder is made
            List<Action<GameObject>> later = new List<Action<GameObject>>();
            foreach (Action<GameObject> resolve in references)
            {
                try { resolve(root); }
                catch (FormatException) { later.Add(resolve); }
            }
            // A path that still cannot be resolved on this second pass throws its FormatException
            // out of Load. Unity leaves a broken reference as a missing field that compares equal
            // to null.
            foreach (Action<GameObject> resolve in later) resolve(root);
            return root;
        }

        // Unity's serialization leaves no serialized list, array or [Serializable] class of a prefab null.
        static void FillSerializable(object o, int depth)
        {
            for (Type type = o.GetType(); type != null && type != typeof(Object); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type t = f.FieldType;
                    if (!Placeholders.IsSerialized(f) || !Placeholders.IsSerializable(t) || f.GetValue(o) != null) continue;
                    if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                    else if (t.IsGenericType) f.SetValue(o, Activator.CreateInstance(t));
                    else if (depth < 3 && t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    {
                        object value = Activator.CreateInstance(t);
                        FillSerializable(value, depth + 1);
                        f.SetValue(o, value);
                    }
                }
        }

        static bool IsReference(Type t) { return typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject); }

        // The element type of a T[] or List<T> of references, else null.
        static Type ReferenceItemType(Type t)
        {
            Type item = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            return item != null && IsReference(item) ? item : null;
        }

        static object ResolveReference(GameObject root, string path, Type type, string prefab)
        {
            Transform t = root.transform.Find(path);
            if (t == null) throw new FormatException(prefab + ".prefab.json: no object at " + path);
            if (type == typeof(GameObject)) return t.gameObject;
            Component c = t.gameObject.GetComponent(type);
            if (c == null) throw new FormatException(prefab + ".prefab.json: no " + type.Name + " at " + path);
            return c;
        }

        // Sets a field given as path(s) once the whole prefab is built; a [Serializable] class object, or a list or array
        // of them ({"field": value or path} or [{...}, ...]), has its objects' reference fields set the same way.
        static bool DeferReference(object component, FieldInfo field, JsonElement value, string prefab, List<Action<GameObject>> references)
        {
            Type element = field.FieldType.IsArray ? field.FieldType.GetElementType()
                : field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? field.FieldType.GetGenericArguments()[0] : null;
            if (element != null && value.ValueKind == JsonValueKind.Array && element.IsClass && !typeof(Object).IsAssignableFrom(element)
                && element != typeof(string) && Attribute.IsDefined(element, typeof(SerializableAttribute)))
            {
                System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (JsonElement entry in value.EnumerateArray()) list.Add(SerializableObject(element, entry, prefab, references));
                if (field.FieldType.IsArray)
                {
                    Array array = Array.CreateInstance(element, list.Count);
                    list.CopyTo(array, 0);
                    field.SetValue(component, array);
                }
                else field.SetValue(component, list);
                return true;
            }
            Type t = field.FieldType;
            if (value.ValueKind == JsonValueKind.Object && t.IsClass && !typeof(Object).IsAssignableFrom(t) && Attribute.IsDefined(t, typeof(SerializableAttribute)))
            {
                field.SetValue(component, SerializableObject(t, value, prefab, references));
                return true;
            }
            Type item = ReferenceItemType(field.FieldType);
            if (IsReference(field.FieldType) && value.ValueKind == JsonValueKind.String)
            {
                string path = value.GetString();
                references.Add(root => field.SetValue(component, ResolveReference(root, path, field.FieldType, prefab)));
                return true;
            }
            if (item != null && value.ValueKind == JsonValueKind.Array)
            {
                List<string> paths = new List<string>();
                foreach (JsonElement p in value.EnumerateArray()) paths.Add(p.GetString());
                references.Add(root =>
                {
                    System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                    foreach (string p in paths) list.Add(ResolveReference(root, p, item, prefab));
                    if (field.FieldType.IsArray)
                    {
                        Array array = Array.CreateInstance(item, list.Count);
                        list.CopyTo(array, 0);
                        field.SetValue(component, array);
                    }
                    else field.SetValue(component, list);
                });
                return true;
            }
            return false;
        }

        // A [Serializable] class object from {"field": value or path, ...}.
        static object SerializableObject(Type type, JsonElement entry, string prefab, List<Action<GameObject>> references)
        {
            object o = Activator.CreateInstance(type);
            foreach (JsonProperty f in entry.EnumerateObject())
            {
                // Field lookup and unknown names behave as for component fields in BuildPrefab,
                // and differ from Unity in the same ways.
                FieldInfo sub = type.GetField(f.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (sub == null) throw new FormatException(prefab + ".prefab.json: " + type.Name + " has no field " + f.Name);
                if (!DeferReference(o, sub, f.Value, prefab, references)) sub.SetValue(o, f.Value.Deserialize(sub.FieldType, _fieldOptions));
            }
            FillSerializable(o, 1);
            return o;
        }

        static readonly JsonSerializerOptions _fieldOptions = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

        static GameObject BuildPrefab(JsonElement e, string name, Transform parent, List<Action<GameObject>> references)
        {
            GameObject go = new GameObject(name, true);
            if (parent != null) go._transform.SetParentRaw(parent);
            JsonElement v;
            if (e.TryGetProperty("active", out v)) go._activeSelf = v.GetBoolean();
            if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (e.TryGetProperty("position", out v)) go._transform.localPosition = new Vector3(v[0].GetSingle(), v[1].GetSingle(), v[2].GetSingle());
            if (e.TryGetProperty("children", out v))
                foreach (JsonElement child in v.EnumerateArray()) BuildPrefab(child, child.GetProperty("name").GetString(), go._transform, references);
            if (e.TryGetProperty("components", out v))
            {
                // a component listed twice is two components, as Unity keeps them; one a listed one required is reused
                List<Component> listed = new List<Component>();
                foreach (JsonElement c in v.EnumerateArray())
                {
                    string typeName = c.ValueKind == JsonValueKind.String ? c.GetString() : c.GetProperty("type").GetString();
                    Type type = FindType(typeName);
                    Component component = Array.Find(go.GetComponents(type), k => !listed.Contains(k));
                    bool added = component == null;
                    if (added) component = go.AddComponent(type, 0, false);
                    listed.Add(component);
                    JsonElement fields;
                    if (c.ValueKind == JsonValueKind.Object && c.TryGetProperty("fields", out fields))
                        foreach (JsonProperty f in fields.EnumerateObject())
                        {
                            // This lookup finds fields declared on the type and non-private ones
                            // inherited from a base. A private [SerializeField] field of a base
                            // class is not found and throws below, while a field Unity would not
                            // serialize, such as a private one without [SerializeField], is set
                            // anyway.
                            FieldInfo field = type.GetField(f.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                            // An unknown field name is an error here, while Unity silently drops
                            // serialized data that matches no field.
                            if (field == null) throw new FormatException(name + ".prefab.json: " + typeName + " has no field " + f.Name);
                            if (!DeferReference(component, field, f.Value, name, references))
                                field.SetValue(component, f.Value.Deserialize(field.FieldType, _fieldOptions));
                        }
                    FillSerializable(component, 0);
                    if (added) references.Add(root => Placeholders.Fill(component, 0));
                }
            }
            return go;
        }

        // A ScriptableObject asset: its serialized fields from {"field": value, ...}.
        static ScriptableObject LoadAsset(string file, Type type)
        {
            ScriptableObject so = ScriptableObject.CreateInstance(type);
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                foreach (JsonProperty f in doc.RootElement.EnumerateObject())
                {
                    // Field lookup and unknown names behave as for component fields in
                    // BuildPrefab, and differ from Unity in the same ways.
                    FieldInfo field = type.GetField(f.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (field == null) throw new FormatException(file + ": " + type.Name + " has no field " + f.Name);
                    field.SetValue(so, f.Value.Deserialize(field.FieldType, _fieldOptions));
                }
            FillSerializable(so, 0);
            return so;
        }

        // A script type by name, from any loaded assembly, as a prefab names its scripts.
        static Type FindType(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = assembly.GetType(name);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
            }
            throw new TypeLoadException("prefab component type not found: " + name);
        }
    }

    public class TextAsset : Object
    {
        byte[] _bytes;
        string _text;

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
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Only the two sizes are kept and no pixel storage is allocated, unlike Unity's Texture2D.
        /// </summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        /// <summary>
        /// This is always 0 here, while Unity gives the clip's length in seconds.
        /// </summary>
        public float length { get { return 0f; } }
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }

        public Shader shader { get; set; }
    }

    public enum FilterMode { Bilinear = 1 }
}
