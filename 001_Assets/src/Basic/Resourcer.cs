using System.Text.Json;
using UnityEngine;

// Loads assets from Resources: a bundle's assets sit in the folder named after the bundle id.
public static class Resourcer
{
    private static readonly JsonSerializerOptions _tplOptions = new JsonSerializerOptions { IncludeFields = true };

    public static T Get<T>(string name) where T : Object
    {
        return Resources.Load<T>(name);
    }

    public static T Get<T>(string bundle, string name) where T : Object
    {
        return Resources.Load<T>(bundle + "/" + name);
    }

    // A table: the copy the server last updated (kept by EasySerializer), else the JSON array of T in the text
    // asset tplName (empty when there is none).
    public static T[] GetTPL<T>(string tplName)
    {
        T[] saved = EasySerializer.DeserializeObjectFromFile<T>(tplName);
        if (saved != null)
        {
            return saved;
        }
        TextAsset text = Resources.Load<TextAsset>(tplName);
        if (text == null || string.IsNullOrEmpty(text.text))
        {
            return new T[0];
        }
        return JsonSerializer.Deserialize<T[]>(text.text, _tplOptions);
    }

    // Clips are found by name alone here; index has nothing to choose between.
    public static AudioClip GetAudio(string name, int index)
    {
        return Resources.Load<AudioClip>(name);
    }
}
