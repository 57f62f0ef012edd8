// Replacement for Easy Save 2 (ES2): values kept by key in a text file in
// Application.persistentDataPath, written at each save. Loading a missing key throws.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ES2
{
    static string FilePath { get { return Path.Combine(Application.persistentDataPath, "save.es2"); } }

    static Dictionary<string, string> Read()
    {
        var values = new Dictionary<string, string>();
        if (File.Exists(FilePath))
        {
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }
        return values;
    }

    public static void Save<T>(T value, string key)
    {
        Dictionary<string, string> values = Read();
        values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
        var lines = new List<string>();
        foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "\t" + kv.Value);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(FilePath, lines);
    }

    public static T Load<T>(string key)
    {
        string value;
        if (!Read().TryGetValue(key, out value)) throw new KeyNotFoundException("ES2: no saved key \"" + key + "\"");
        // Only types that Convert.ChangeType can build from a string load here, while Easy Save 2
        // itself also saves Unity types such as Vector3.
        return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
    }

    public static bool Exists(string key) { return Read().ContainsKey(key); }
}
