// Small working replacement for Easy Save 2: each key's value kept as JSON (Newtonsoft.Json) in one
// file under Application.persistentDataPath, so a save outlives the process.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES2
{
    static string FilePath => Path.Combine(Application.persistentDataPath, "ES2.json");

    static JObject Read() => File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();

    public static void Save<T>(T value, string key)
    {
        var all = Read();
        all[key] = JToken.FromObject(value);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, all.ToString());
    }

    public static T Load<T>(string key)
    {
        if (!Read().TryGetValue(key, out var value)) throw new KeyNotFoundException("ES2: no saved key " + key);
        return value.ToObject<T>();
    }

    public static bool Exists(string key) => Read().ContainsKey(key);
}
