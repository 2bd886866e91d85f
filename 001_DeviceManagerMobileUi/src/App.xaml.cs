using System.Globalization;
using DeviceManagerMobileUi.AppManager;
using DeviceManagerMobileUi.ViewModel.Base;
using DeviceManagerMobileUi.Views.Themes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        static bool located;

        /// <summary>
        /// The language follows the phone's culture, the theme the edition; the Locator is built
        /// before the home page makes its view model.
        /// </summary>
        public App()
        {
            AppConfiguration.lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "fr" ? "fr-FR" : "en-US";
            InitializeComponent();
            Resources.MergedDictionaries.Add(AppConfiguration.IXVETIA_VERSION ? (ResourceDictionary)new ThemeIxvetia() : new ThemeJalnotor());
            // The Locator lives as long as the process: an app opened again keeps its container.
            if (!located)
            {
                Locator.Instance.Build();
                located = true;
            }
            MainPage = new NavigationPage(new MainPage());
        }
    }
}
