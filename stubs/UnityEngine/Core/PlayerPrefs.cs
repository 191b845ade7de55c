// Stand-in for UnityEngine.PlayerPrefs (Unity engine): key/value store kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store sStore;

        private static string FilePath
        {
            get { return Path.Combine(Engine.DataPath, "PlayerPrefs.json"); }
        }

        private static Store Data
        {
            get
            {
                if (sStore == null)
                {
                    string lPath = FilePath;
                    sStore = File.Exists(lPath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(lPath)) ?? new Store() : new Store();
                }
                return sStore;
            }
        }

        internal static void ClearCache()
        {
            sStore = null;
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));
        }

        private static void Remove(string aKey)
        {
            Data.Ints.Remove(aKey);
            Data.Floats.Remove(aKey);
            Data.Strings.Remove(aKey);
        }

        public static void SetInt(string aKey, int aValue)
        {
            Remove(aKey);
            Data.Ints[aKey] = aValue;
            // In this stub every setter writes the whole file at once. Unity keeps changes in
            // memory and writes them on Save or when the application quits.
            Save();
        }

        public static void SetFloat(string aKey, float aValue)
        {
            Remove(aKey);
            Data.Floats[aKey] = aValue;
            Save();
        }

        public static void SetString(string aKey, string aValue)
        {
            Remove(aKey);
            Data.Strings[aKey] = aValue ?? "";
            Save();
        }

        public static int GetInt(string aKey) { return GetInt(aKey, 0); }
        public static int GetInt(string aKey, int aDefault) { return Data.Ints.TryGetValue(aKey, out int lValue) ? lValue : aDefault; }
        public static float GetFloat(string aKey) { return GetFloat(aKey, 0f); }
        public static float GetFloat(string aKey, float aDefault) { return Data.Floats.TryGetValue(aKey, out float lValue) ? lValue : aDefault; }
        public static string GetString(string aKey) { return GetString(aKey, ""); }
        public static string GetString(string aKey, string aDefault) { return Data.Strings.TryGetValue(aKey, out string lValue) ? lValue : aDefault; }

        public static bool HasKey(string aKey)
        {
            return Data.Ints.ContainsKey(aKey) || Data.Floats.ContainsKey(aKey) || Data.Strings.ContainsKey(aKey);
        }
    }
}
