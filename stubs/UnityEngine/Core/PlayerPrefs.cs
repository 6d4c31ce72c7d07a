// Part of the Unity engine stand-in: PlayerPrefs, kept in a JSON file in Application.persistentDataPath, written on Save().
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        /// <summary>
        /// Save() is the only method here that writes the file, while Unity also writes preferences
        /// to disk when the application quits.
        /// </summary>
        static Dictionary<string, object> s_Values = Load();

        static string FilePath { get { return Path.Combine(StandIn.PersistentDataPath, FileName); } }

        // The file holds {"key": value}: int values as integers, strings as strings.
        static Dictionary<string, object> Load()
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            string path = FilePath;
            if (!File.Exists(path)) return values;
            JObject root;
            try { root = JObject.Parse(File.ReadAllText(path)); }
            catch (Exception e) { throw new InvalidDataException("PlayerPrefs: malformed file " + path + ": " + e.Message, e); }
            foreach (KeyValuePair<string, JToken> p in root)
            {
                JToken v = p.Value;
                if (v.Type == JTokenType.Integer) values[p.Key] = (int)v;
                else if (v.Type == JTokenType.String) values[p.Key] = (string)v;
            }
            return values;
        }

        internal static void Reload() { s_Values = Load(); }

        public static void Save()
        {
            JObject root = new JObject();
            List<string> keys = new List<string>(s_Values.Keys);
            keys.Sort(StringComparer.Ordinal);
            foreach (string k in keys)
            {
                object v = s_Values[k];
                if (v is int) root[k] = (int)v;
                else root[k] = (string)v;
            }
            Directory.CreateDirectory(StandIn.PersistentDataPath);
            File.WriteAllText(FilePath, root.ToString());
        }

        internal static List<KeyValuePair<string, object>> Entries()
        {
            List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>(s_Values);
            list.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
            return list;
        }

        public static void SetInt(string key, int value) { s_Values[key] = value; }
        public static void SetString(string key, string value) { s_Values[key] = value ?? ""; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
        public static void DeleteKey(string key) { s_Values.Remove(key); }
        public static void DeleteAll() { s_Values.Clear(); }
    }
}
