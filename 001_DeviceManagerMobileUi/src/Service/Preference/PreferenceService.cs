using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;

namespace DeviceManagerMobileUi.Service.Preference
{
    /// <summary>
    /// Settings kept by Xamarin.Essentials Preferences, so they survive a restart of the app.
    /// </summary>
    public class PreferenceService : IPreferenceService
    {
        public string GetPreference(string key, string defaultValue)
        {
            return Preferences.Get(key, defaultValue);
        }

        public void SetPreference(string key, string value)
        {
            Preferences.Set(key, value);
        }

        /// <summary>
        /// The favourite tag names, stored as one line each under FAV_TAGS.
        /// </summary>
        public static class PreferencesList
        {
            public static List<string> SavedList
            {
                get => Preferences.Get("FAV_TAGS", string.Empty).Split('\n').Where(name => name.Length > 0).ToList();
                set => Preferences.Set("FAV_TAGS", string.Join("\n", value));
            }
        }
    }
}
