/*
 * Turns a view-model type into a shown page. Both navigation methods go through CreatePageAsync,
 * which pairs the view model with its page type through the Pages map, and they differ only in the
 * stack they push on. RemovePopupAsync empties the popup stack. Callers choose the method by page
 * kind: a popup view model needs NavigateToPopupAsync, because its page is cast to PopupPage
 * there.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DeviceManagerMobileUi.ViewModel;
using DeviceManagerMobileUi.ViewModel.Base;
using DeviceManagerMobileUi.ViewModel.Bluetooth;
using DeviceManagerMobileUi.ViewModel.Bluetooth.Popup;
using DeviceManagerMobileUi.ViewModel.Custom;
using DeviceManagerMobileUi.ViewModel.Documentations;
using DeviceManagerMobileUi.ViewModel.Nfc;
using DeviceManagerMobileUi.ViewModel.Preference;
using DeviceManagerMobileUi.Views;
using DeviceManagerMobileUi.Views.Custom;
using DeviceManagerMobileUi.Views.Documentations;
using DeviceManagerMobileUi.Views.PopUp;
using DeviceManagerMobileUi.Views.Preference;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Service.Navigation
{
    /// <summary>
    /// Each navigation makes a new view model from the Locator and its page from the map below,
    /// binds them, runs InitializeAsync and pushes the page on the main NavigationPage, or on the
    /// popup stack for popups. Removing popups closes all of them: a popup opened over another
    /// one (the write progress over "approach the tag") ends with it.
    /// </summary>
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// Pairs each view model with the page it binds to. A view-model type missing here makes
        /// the indexer in CreatePageAsync throw KeyNotFoundException. Every page listed needs a
        /// parameterless constructor, because Activator.CreateInstance builds it.
        /// </summary>
        static readonly Dictionary<Type, Type> Pages = new Dictionary<Type, Type>
        {
            { typeof(NfcConfigViewModel), typeof(NfcConfigPage) },
            { typeof(NfcLoadingViewModel), typeof(NfcLoading) },
            { typeof(NfcFailViewModel), typeof(NfcFail) },
            { typeof(NfcLoadingWriteViewModel), typeof(NfcLoadingWrite) },
            { typeof(NfcApproachTagViewModel), typeof(NfcApproachTag) },
            { typeof(NfcWarningViewModel), typeof(NfcWarning) },
            { typeof(NfcIncompatibleTagViewModel), typeof(NfcIncompatibleTag) },
            { typeof(NfcRawJsonViewModel), typeof(NfcRawJsonPage) },
            { typeof(HelpViewModel), typeof(HelpPage) },
            { typeof(SensorConfigViewModel), typeof(SensorConfigPage) },
            { typeof(TargetTempViewModel), typeof(TargetTempPage) },
            { typeof(ExpoPolyViewModel), typeof(ExpoPolyPage) },
            { typeof(BluetoothPageViewModel), typeof(BluetoothPage) },
            { typeof(BleWarningViewModel), typeof(BleWarning) },
            { typeof(BleLoadingViewModel), typeof(BleLoadingData) },
            { typeof(BleFailViewModel), typeof(BleFail) },
            { typeof(BleSucessCmdViewModel), typeof(BleSucessCmd) },
            { typeof(BlePwdDataloggerViewModel), typeof(BlePwdDatalogger) },
            { typeof(DataloggerStartViewModel), typeof(DataloggerStart) },
            { typeof(DataloggerPageViewModel), typeof(DataloggerPage) },
            { typeof(DataloggerReportViewModel), typeof(DataloggerFullReport) },
            { typeof(DataloggerReportCalibViewModel), typeof(DataloggerReportCalibPage) },
            { typeof(DataloggerAloneViewModel), typeof(DataloggerAlonePage) },
            { typeof(ExportLoadingViewModel), typeof(ExportLoading) },
            { typeof(FileListViewModel), typeof(FileListPage) },
            { typeof(ViewFileViewModel), typeof(ViewFilePage) },
            { typeof(AboutViewModel), typeof(AboutPage) },
            { typeof(DocumentationMainViewModel), typeof(DocumentationMainPage) },
            { typeof(PreferenceViewModel), typeof(PreferencePage) },
        };

        public async Task NavigateToAsync<TViewModel>(bool animate) where TViewModel : ViewModelBase
        {
            Page page = await CreatePageAsync(typeof(TViewModel));
            // MainPage is the NavigationPage built in App. The cast fails if MainPage is ever
            // replaced by another page type.
            await ((NavigationPage)Application.Current.MainPage).PushAsync(page, animate);
        }

        public async Task NavigateToPopupAsync<TViewModel>(bool animate = true) where TViewModel : ViewModelBase
        {
            Page page = await CreatePageAsync(typeof(TViewModel));
            // The cast throws InvalidCastException unless the mapped page derives from PopupPage,
            // so only popup view models such as BleFail or NfcLoading go through here.
            await PopupNavigation.Instance.PushAsync((PopupPage)page, animate);
        }

        public Task RemovePopupAsync(bool animate = true)
        {
            // With no popup open the method ends at once, so callers can close popups without
            // first checking whether one is shown.
            if (PopupNavigation.Instance.PopupStack.Count == 0)
            {
                return Task.CompletedTask;
            }
            return PopupNavigation.Instance.PopAllAsync(animate);
        }

        static async Task<Page> CreatePageAsync(Type viewModelType)
        {
            var viewModel = (ViewModelBase)Locator.Instance.Resolve(viewModelType);
            var page = (Page)Activator.CreateInstance(Pages[viewModelType]);
            // The binding context is set before InitializeAsync runs, so values the view model
            // sets there reach the page's bindings.
            page.BindingContext = viewModel;
            // The page is returned, and so pushed, only after initialization ends, so a slow
            // InitializeAsync delays its display. No parameter is passed, so a view model opened
            // this way gets nothing from its caller.
            await viewModel.InitializeAsync(null);
            return page;
        }
    }
}
