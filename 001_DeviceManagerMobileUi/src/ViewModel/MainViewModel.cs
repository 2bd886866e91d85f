/*
 * Drives the home screen. The constructor loads two localized texts and the app version into
 * bindable properties. Each command opens one page by passing its view model type to the
 * navigation service. Every command property builds a new AsyncCommand each time it is read.
 */
using DeviceManagerMobileUi.AppManager;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.MarkupExtension;
using DeviceManagerMobileUi.Ui.Nfc;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Base;
using DeviceManagerMobileUi.ViewModel.Bluetooth;
using DeviceManagerMobileUi.ViewModel.Documentations;
using DeviceManagerMobileUi.ViewModel.Preference;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DeviceManagerMobileUi.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        public MainViewModel()
        {
            // The texts are resolved once, when the view model is built. Assigning them again goes
            // through SetProperty, which is what notifies the bound view.
            TextHowToUse = TranslateExtension.GetLangRessource("TxtHomeQuestion");
            TextHelp = TranslateExtension.GetLangRessource("TxtHomeHelp");
            VersionApp = AppConfiguration.getAppVersion();
        }

        private string textHowToUse;
        public string TextHowToUse
        {
            get => textHowToUse;
            set => SetProperty(ref textHowToUse, value);
        }

        private string textHelp;
        public string TextHelp
        {
            get => textHelp;
            set => SetProperty(ref textHelp, value);
        }

        private string versionApp;
        public string VersionApp
        {
            get => versionApp;
            set => SetProperty(ref versionApp, value);
        }

        /// <summary>
        /// Each handler below only returns the navigation task. AsyncCommand awaits it, and every
        /// call passes true as the navigation argument.
        /// </summary>
        public ICommand NfcCommand => new AsyncCommand(OpenNfcConfigAsync);

        public ICommand ScannerCommand => new AsyncCommand(OpenScannerAsync);

        public ICommand AboutPage => new AsyncCommand(OpenAboutAsync);

        public ICommand OpenFileList => new AsyncCommand(OpenFileListPage);

        public ICommand OpenDocumentations => new AsyncCommand(OpenDocumentationPage);

        public ICommand OpenPreference => new AsyncCommand(OpenPreferencePage);

        private Task OpenNfcConfigAsync()
        {
           
            // Scanner, about, file list, documentation and preference pages follow the same
            // pattern, differing only in the target view model type.
            return NavigationService.NavigateToAsync<NfcConfigViewModel>(true);
        }

        private Task OpenScannerAsync()
        {
            return NavigationService.NavigateToAsync<BluetoothPageViewModel>(true);
        }

        private Task OpenAboutAsync()
        {   
            return NavigationService.NavigateToAsync<AboutViewModel>(true);
        }

        private Task OpenFileListPage()
        {
            return NavigationService.NavigateToAsync<FileListViewModel>(true);
        }

        private Task OpenDocumentationPage()
        {
            return NavigationService.NavigateToAsync<DocumentationMainViewModel>(true);
        }

        private Task OpenPreferencePage()
        {
            return NavigationService.NavigateToAsync<PreferenceViewModel>(true);
        }
    }
}
