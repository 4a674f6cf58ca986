using System.IO;
using System.Text.Json;
using UnityEngine;

// Keeps objects in files of the application's data folder (JSON), as the tables the server updated.
public static class EasySerializer
{
    private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

    public static void SerializeObjectToFile(object serializableObject, string name)
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, name), JsonSerializer.Serialize(serializableObject, serializableObject.GetType(), _options));
    }

    // The array kept under name in the data folder, or null when there is none.
    public static T[] DeserializeObjectFromFile<T>(string name)
    {
        return DeserializeObjectFromFile<T>(Application.persistentDataPath, name);
    }

    public static T[] DeserializeObjectFromFile<T>(string directory, string name)
    {
        string path = Path.Combine(directory ?? "", name);
        if (!File.Exists(path))
        {
            return null;
        }
        try
        {
            return JsonSerializer.Deserialize<T[]>(File.ReadAllText(path), _options);
        }
        catch (JsonException e)
        {
            Log.Error("EasySerializer: " + path + ": " + e.Message);
            return null;
        }
    }
}
