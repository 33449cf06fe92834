// Stand-in for UnityEngine.PlayerPrefs; not the real one: values live in a text file (FilePath; default: env PLAYERPREFS, else "player.prefs"), written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, object> values;

        // Setting it loads that file (a missing file is empty).
        public static string FilePath
        {
            get
            {
                Load();
                return path;
            }
            set
            {
                path = string.IsNullOrEmpty(value) ? DefaultPath() : value;
                values = null;
                Load();
            }
        }

        // A key stored as another type answers the default, as in Unity.
        public static int GetInt(string key, int defaultValue = 0) => Get(key) is int i ? i : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Get(key) is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static bool HasKey(string key) => Get(key) != null;

        public static void DeleteKey(string key) => Set(key, null);

        // One line a key: type (i or s), key and value, tab separated, with \t \n \r \\ escaped.
        public static void Save()
        {
            Load();
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, values.Select(kv => Kind(kv.Value) + "\t" + Escape(kv.Key) + "\t" + Escape(Format(kv.Value))));
        }

        static object Get(string key)
        {
            Load();
            return values.TryGetValue(key, out object v) ? v : null;
        }

        // null deletes the key.
        static void Set(string key, object value)
        {
            Load();
            if (value == null)
                values.Remove(key);
            else
                values[key] = value;
            // Every change, deletes included, rewrites the file at once; Unity writes to disk only
            // on Save or on quit.
            Save();
        }

        static string DefaultPath()
        {
            string env = Environment.GetEnvironmentVariable("PLAYERPREFS");
            return string.IsNullOrEmpty(env) ? "player.prefs" : env;
        }

        static void Load()
        {
            if (values != null)
                return;
            path = path ?? DefaultPath();
            values = new Dictionary<string, object>();
            if (!File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                string key = Unescape(parts[1]);
                string text = Unescape(parts[2]);
                if (parts[0] == "i" && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
                    values[key] = i;
                else if (parts[0] == "s")
                    values[key] = text;
            }
        }

        static string Kind(object v) => v is int ? "i" : "s";

        static string Format(object v) => Convert.ToString(v, CultureInfo.InvariantCulture);

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length)
                {
                    sb.Append(s[i]);
                    continue;
                }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }
}
