// Part of the stand-in for the Unity engine (a plain stand-in, not a rebuild): PlayerPrefs, kept
// in a file as the desktop player does. Values live in memory and Save() writes them all to a
// JSON object ({"key": 1, "other": "text"}). The file is read on first use, and again whenever
// FilePath is set. Default: $STEM_PREFS, else ~/.config/unity3d/Spoke/Stem/prefs.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly object gate = new object();
        /// <summary>
        /// This stub has no GetFloat or SetFloat, unlike Unity, so a double read from the file is
        /// only kept and written back out.
        /// </summary>
        static Dictionary<string, object> values;   // int, string (or a double read from the file)
        static string path;

        public static string FilePath
        {
            get { lock (gate) return path ??= DefaultPath(); }
            set { lock (gate) { path = value; values = Load(value); } }
        }

        static string DefaultPath()
        {
            string env = Environment.GetEnvironmentVariable("STEM_PREFS");
            if (!string.IsNullOrEmpty(env)) return env;
            string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            // Unity's Linux player keeps its prefs under this folder too, but as an XML file named
            // prefs rather than JSON.
            return Path.Combine(home, ".config", "unity3d", "Spoke", "Stem", "prefs.json");
        }

        static Dictionary<string, object> Load(string file)
        {
            var d = new Dictionary<string, object>();
            try
            {
                if (file == null || !File.Exists(file)) return d;
                using var doc = JsonDocument.Parse(File.ReadAllBytes(file));
                if (doc.RootElement.ValueKind != JsonValueKind.Object) return d;
                foreach (var p in doc.RootElement.EnumerateObject())
                {
                    if (p.Value.ValueKind == JsonValueKind.String) d[p.Name] = p.Value.GetString();
                    else if (p.Value.ValueKind == JsonValueKind.Number) d[p.Name] = p.Value.TryGetInt32(out int i) ? (object)i : p.Value.GetDouble();
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException)
            {
                Debug.LogWarning("PlayerPrefs: could not read " + file + ": " + e.Message);
            }
            return d;
        }

        static Dictionary<string, object> Values
        {
            get { if (values == null) values = Load(FilePath); return values; }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            lock (gate) return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value) { lock (gate) Values[key] = value ?? ""; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            lock (gate) return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value) { lock (gate) Values[key] = value; }
        public static bool HasKey(string key) { lock (gate) return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (gate) Values.Remove(key); }
        public static void DeleteAll() { lock (gate) Values.Clear(); }

        public static void Save()
        {
            lock (gate)
            {
                string file = FilePath;
                try
                {
                    string dir = Path.GetDirectoryName(Path.GetFullPath(file));
                    Directory.CreateDirectory(dir);
                    string tmp = file + ".tmp";
                    using (var fs = File.Create(tmp))
                    using (var w = new Utf8JsonWriter(fs, new JsonWriterOptions { Indented = true }))
                    {
                        w.WriteStartObject();
                        foreach (var kv in Values)
                        {
                            if (kv.Value is int i) w.WriteNumber(kv.Key, i);
                            else if (kv.Value is double f) w.WriteNumber(kv.Key, f);
                            else w.WriteString(kv.Key, (string)kv.Value);
                        }
                        w.WriteEndObject();
                    }
                    File.Move(tmp, file, true);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    Debug.LogWarning("PlayerPrefs: could not write " + file + ": " + e.Message);
                }
            }
        }
    }
}
