using System.Globalization;
using DeviceManagerMobileUi.AppManager;
using DeviceManagerMobileUi.Service.Bluetooth;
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
            var navigation = new NavigationPage(new MainPage());
            // A page taken off the stack is not shown again: its view model stops hearing the tag and
            // the end of a download, so a closed report no longer takes the data of the next one and a
            // closed summary asks nothing more of the logger.
            navigation.Popped += (sender, e) =>
            {
                if (e.Page.BindingContext is ViewModelBase viewModel)
                {
                    MessagingCenter.Unsubscribe<BluetoothService, string>(viewModel, "DataReceived");
                    MessagingCenter.Unsubscribe<App, string>(viewModel, "TagDisconnected");
                    MessagingCenter.Unsubscribe<object, bool>(viewModel, "DataloggEnd");
                }
            };
            MainPage = navigation;
        }
    }
}
