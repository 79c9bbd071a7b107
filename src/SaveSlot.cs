/*
 * Integer key-value store kept as one JSON object in a file; Load reads it when the file exists,
 * or starts empty, and changes stay in memory until Save writes the whole set.
 */
using System.Collections.Generic;
using System.IO;
using LitJson;

public class SaveSlot
{
    public static SaveSlot Load(string path)
    {
        SaveSlot slot = new SaveSlot { path = path };
        if (File.Exists(path))
        {
            slot.ints = JsonMapper.ToObject<Dictionary<string, int>>(File.ReadAllText(path));
        }
        return slot;
    }

    public int GetInt(string key)
    {
        // A missing key gives 0.
        ints.TryGetValue(key, out int value);
        return value;
    }

    public void SetInt(string key, int value) => ints[key] = value;

    public void DeleteKey(string key) => ints.Remove(key);

    public void Save()
    {
        // Creates the folder first, because WriteAllText fails when it is missing.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, JsonMapper.ToJson(ints));
    }

    string path;
    Dictionary<string, int> ints = new Dictionary<string, int>();
}
