// Stand-in for UnityEngine.PlayerPrefs: a key/value store kept in <persistentDataPath>/PlayerPrefs.txt (one "kind key value" line per
// entry, escaped), read on first use and written by Save() (and at quit, process exit and Engine.Reset).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> s_Data;
        static string s_Path;
        static bool s_Dirty;
        static readonly object s_Lock = new object();
        static PlayerPrefs() { AppDomain.CurrentDomain.ProcessExit += (s, e) => Save(); }

        static Dictionary<string, object> Data
        {
            get
            {
                if (s_Data != null) return s_Data;
                s_Data = new Dictionary<string, object>();
                s_Path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (File.Exists(s_Path))
                    foreach (var line in File.ReadAllLines(s_Path, Encoding.UTF8))
                    {
                        var p = line.Split(' ');
                        if (p.Length != 3) continue;
                        string k = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                        if (p[0] == "i") s_Data[k] = int.Parse(v, CultureInfo.InvariantCulture);
                        else if (p[0] == "f") s_Data[k] = float.Parse(v, CultureInfo.InvariantCulture);
                        else s_Data[k] = v;
                    }
                return s_Data;
            }
        }
        static void Set(string key, object value) { lock (s_Lock) { Data[key] = value; s_Dirty = true; } }
        static T Get<T>(string key, T def) { lock (s_Lock) return Data.TryGetValue(key, out var v) && v is T t ? t : def; }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static bool HasKey(string key) { lock (s_Lock) return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (s_Lock) { Data.Remove(key); s_Dirty = true; } }
        public static void DeleteAll() { lock (s_Lock) { Data.Clear(); s_Dirty = true; } }
        public static void Save()
        {
            lock (s_Lock)
            {
                if (s_Data == null || !s_Dirty) return;
                var sb = new StringBuilder();
                foreach (var kv in s_Data)
                {
                    string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                    sb.Append(kind).Append(' ').Append(Uri.EscapeDataString(kv.Key)).Append(' ')
                      .Append(Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
                }
                Directory.CreateDirectory(Path.GetDirectoryName(s_Path));
                File.WriteAllText(s_Path, sb.ToString(), Encoding.UTF8);
                s_Dirty = false;
            }
        }
    }
}
