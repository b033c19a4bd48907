// Stand-in for the Unity engine: PlayerPrefs kept in a file under Application.persistentDataPath, written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Every Set and DeleteAll rewrites the whole file at once, unlike Unity, which keeps changes
    /// in memory until Save or a normal quit.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return data;
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    var p = line.Split('\t');
                    if (p.Length != 3) continue;
                    var value = Uri.UnescapeDataString(p[2]);
                    data[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture)
                        : p[0] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
                }
                return data;
            }
        }

        /// <summary>
        /// Drops the cache so the next read loads the file again; Unity has no such call.
        /// </summary>
        internal static void Reload() { data = null; }

        public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Data[key] = value; Save(); }
        public static void SetString(string key, string value) { Data[key] = value; Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Data)
            {
                var type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                var value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(value)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }
    }
}
