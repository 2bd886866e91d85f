// Stand-in for Xamarin.Essentials (the served assembly throws for every platform feature, so it is replaced whole): Preferences, kept as one JSON object in the
// file Preferences.FilePath. The file is read again on every call, so values written by an earlier
// run of the program (a restart of the phone) are found again.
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

        public static string Get(string key, string defaultValue) => Read(key, defaultValue);

        /// <summary>A null value removes the key.</summary>
        public static void Set(string key, string value) => Write(key, value == null ? null : new JValue(value));

        private static T Read<T>(string key, T defaultValue)
        {
            JToken token;
            lock (Gate)
            {
                if (!Load().TryGetValue(key, out token) || token.Type == JTokenType.Null)
                {
                    return defaultValue;
                }
            }
            return token.ToObject<T>();
        }

        private static void Write(string key, JToken value)
        {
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
    }
}
