/*
 * Looks up localized strings in a resource set chosen by the app's configured language, for XAML
 * through ProvideValue and for code through GetLangRessource. Both build the resource base name
 * from the assembly name, ".Localization_" and AppManager.AppConfiguration.lang, then read the key
 * with CultureInfo.CurrentCulture. The language is read again on every lookup.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace DeviceManagerMobileUi.MarkupExtension
{
    /// <summary>
    /// Marks Text as the content property, so XAML can supply the key without naming Text.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }
        public string StringFormat { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
                return null;

            Assembly assembly = typeof(TranslateExtension).GetTypeInfo().Assembly;
            ResourceManager resources = new ResourceManager(assembly.GetName().Name + ".Localization_" + AppManager.AppConfiguration.lang, assembly);

            string result = resources.GetString(Text, CultureInfo.CurrentCulture);

            // When StringFormat is set, the looked-up text is inserted into it as argument {0}.
            if (!string.IsNullOrWhiteSpace(StringFormat))
            {
                result = String.Format(StringFormat, result);
            }

            return result;
        }

        public static string GetLangRessource(string key)
        {
            Assembly assembly = typeof(TranslateExtension).GetTypeInfo().Assembly;
            ResourceManager resources = new ResourceManager(assembly.GetName().Name + ".Localization_" + AppManager.AppConfiguration.lang, assembly);

            return resources.GetString(key, CultureInfo.CurrentCulture);

        }


    }
}
