/*
 * String settings by key; PreferenceService keeps them across app restarts.
 */
namespace DeviceManagerMobileUi.Service.Preference
{
    public interface IPreferenceService
    {
        string GetPreference(string key, string defaultValue);

        void SetPreference(string key, string value);
    }
}
