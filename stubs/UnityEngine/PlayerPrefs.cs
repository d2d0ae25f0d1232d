// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, a key/value store that Save() writes to playerprefs.txt in the persistent data folder. Not Unity's code; written from the game's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every key in one in-memory dictionary, read lazily from a tab-separated text file on
    /// first access and written back whole only by Save; Forget drops the cache so the next access
    /// rereads the file. Unity keeps its preferences in the platform's own store, not in a file
    /// like this.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> store;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
        }

        static Dictionary<string, object> Store
        {
            get
            {
                if (store == null)
                {
                    store = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] p = line.Split('\t');
                            if (p.Length != 3)
                            {
                                continue;
                            }
                            string key = Uri.UnescapeDataString(p[1]), val = Uri.UnescapeDataString(p[2]);
                            store[key] = p[0] == "i" ? int.Parse(val) : (object)val;
                        }
                    }
                }
                return store;
            }
        }

        internal static void Forget() => store = null;

        static T Get<T>(string key, T defaultValue) => Store.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);

        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);

        public static void SetInt(string key, int value) => Store[key] = value;

        public static void SetString(string key, string value) => Store[key] = value;

        public static bool HasKey(string key) => Store.ContainsKey(key);

        public static void DeleteAll() => Store.Clear();

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var pair in Store)
            {
                string type = pair.Value is int ? "i" : "s";
                string val = pair.Value.ToString();
                sb.Append(type).Append('\t').Append(Uri.EscapeDataString(pair.Key)).Append('\t').Append(Uri.EscapeDataString(val)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }
    }
}
