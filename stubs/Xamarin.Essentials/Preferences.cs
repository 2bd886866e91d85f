// Stand-in for Xamarin.Essentials (the served assembly throws for every platform feature, so it is replaced whole): Preferences, kept as one JSON object in the
// file Preferences.FilePath. The file is read again on every call, so values written by an earlier
// run of the program (a restart of the phone) are found again.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private static readonly object Gate = new object();

        private static readonly JsonSerializerSettings ReadSettings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None
        };

        /// <summary>The JSON file holding every preference.</summary>
        public static string FilePath { get; set; } = Path.Combine(Path.GetTempPath(), "dmm-preferences.json");

        public static bool ContainsKey(string key)
        {
            CheckKey(key);
            lock (Gate)
            {
                return Load().ContainsKey(key);
            }
        }

        public static void Remove(string key)
        {
            CheckKey(key);
            lock (Gate)
            {
                var all = Load();
                if (all.Remove(key))
                {
                    Save(all);
                }
            }
        }

        public static void Clear()
        {
            lock (Gate)
            {
                Save(new JObject());
            }
        }

        public static string Get(string key, string defaultValue) => Read(key, defaultValue);

        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue);

        public static int Get(string key, int defaultValue) => Read(key, defaultValue);

        public static long Get(string key, long defaultValue) => Read(key, defaultValue);

        public static double Get(string key, double defaultValue) => Read(key, defaultValue);

        public static DateTime Get(string key, DateTime defaultValue)
        {
            return DateTime.FromBinary(Read(key, defaultValue.ToBinary()));
        }

        /// <summary>A null value removes the key.</summary>
        public static void Set(string key, string value) => Write(key, value == null ? null : new JValue(value));

        public static void Set(string key, bool value) => Write(key, new JValue(value));

        public static void Set(string key, int value) => Write(key, new JValue(value));

        public static void Set(string key, long value) => Write(key, new JValue(value));

        public static void Set(string key, double value) => Write(key, new JValue(value));

        public static void Set(string key, DateTime value) => Write(key, new JValue(value.ToBinary()));

        private static T Read<T>(string key, T defaultValue)
        {
            CheckKey(key);
            JToken token;
            lock (Gate)
            {
                if (!Load().TryGetValue(key, out token) || token.Type == JTokenType.Null)
                {
                    return defaultValue;
                }
            }
            try
            {
                return token.ToObject<T>();
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException || e is JsonException)
            {
                // Stored under this key with another type: as on a phone, the default is returned.
                return defaultValue;
            }
        }

        private static void Write(string key, JToken value)
        {
            CheckKey(key);
            lock (Gate)
            {
                var all = Load();
                if (value == null)
                {
                    all.Remove(key);
                }
                else
                {
                    all[key] = value;
                }
                Save(all);
            }
        }

        private static JObject Load()
        {
            if (!File.Exists(FilePath))
            {
                return new JObject();
            }
            string text = File.ReadAllText(FilePath);
            if (string.IsNullOrWhiteSpace(text))
            {
                return new JObject();
            }
            return JsonConvert.DeserializeObject<JObject>(text, ReadSettings) ?? new JObject();
        }

        private static void Save(JObject all)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(folder);
            File.WriteAllText(FilePath, all.ToString(Formatting.Indented));
        }

        private static void CheckKey(string key)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }
        }
    }
}
