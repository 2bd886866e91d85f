// Stand-in for the maker's tag library (ElaTagClassLibrary and ElaSoftwareCommon, not served here): the
// parameter localization table (English, French) behind the parameter names and the Help page.
using System.Collections.Generic;
using System.Globalization;
using ElaSoftwareCommon.Model.Localization;
using ElaTagClassLibrary.Resources;

namespace ElaSoftwareCommon.Model.Localization
{
    /// <summary>One text in every language: values[0] English, values[1] French.</summary>
    public class LocalizedItem
    {
        public string key;
        public List<string> values = new List<string>();
    }

    public class LocalizedDictionnary
    {
        public List<LocalizedItem> translations = new List<LocalizedItem>();
    }
}

namespace ElaTagClassLibrary
{
    /// <summary>
    /// Holds, for each parameter key, three items: "key" (its name), "key_description" and
    /// "key_constraints". The language follows the phone's UI culture: French for "fr", else English.
    /// </summary>
    public class ElaTagLibLocalization
    {
        public const string SUFFIX_DESCRIPTION = "_description";
        public const string SUFFIX_CONSTRAINTS = "_constraints";

        private static ElaTagLibLocalization instance;
        private readonly Dictionary<string, LocalizedItem> byKey = new Dictionary<string, LocalizedItem>();

        public LocalizedDictionnary TranslationDictionnary { get; } = new LocalizedDictionnary();

        public static ElaTagLibLocalization getInstance()
        {
            if (instance == null)
            {
                instance = new ElaTagLibLocalization();
            }
            return instance;
        }

        private ElaTagLibLocalization()
        {
            foreach (string[] row in ParameterTexts.Rows)
            {
                Add(row[0], row[1], row[2]);
                if (row[3].Length > 0)
                {
                    Add(row[0] + SUFFIX_DESCRIPTION, row[3], row[4]);
                    Add(row[0] + SUFFIX_CONSTRAINTS, row[5], row[6]);
                }
            }
        }

        private void Add(string key, string english, string french)
        {
            var item = new LocalizedItem { key = key, values = new List<string> { english, french } };
            TranslationDictionnary.translations.Add(item);
            byKey[key] = item;
        }

        /// <summary>0 for English, 1 for French.</summary>
        public static int LanguageIndex => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "fr" ? 1 : 0;

        /// <summary>The text of key in the current language; the key itself when the table lacks it.</summary>
        public string getText(string key)
        {
            return key != null && byKey.TryGetValue(key, out LocalizedItem item) ? item.values[LanguageIndex] : key;
        }

        public string getName(string key) => getText(key);

        public string getDescription(string key) => Lookup(key + SUFFIX_DESCRIPTION);

        public string getConstraints(string key) => Lookup(key + SUFFIX_CONSTRAINTS);

        private string Lookup(string key) => byKey.TryGetValue(key, out LocalizedItem item) ? item.values[LanguageIndex] : string.Empty;
    }
}
