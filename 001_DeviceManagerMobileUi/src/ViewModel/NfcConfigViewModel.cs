using Acr.UserDialogs;
using DeviceManagerMobileUi.AppManager;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Ela;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Ui.Nfc;
using DeviceManagerMobileUi.Ui.Nfc.LoRa;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Base;
using ElaTagClassLibrary.ElaTags;
using ElaTagClassLibrary.ElaTags.Bluetooth.Rules;
using ElaTagClassLibrary.ElaTags.Lora.Configuration;
using MvvmHelpers;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.ViewModel
{
    /// <summary>
    /// Main NFC configuration page. It reacts to read and write messages from the platform layer
    /// and issues "TagWrite" requests.
    /// </summary>
    public class NfcConfigViewModel : ViewModelBase, System.ComponentModel.INotifyPropertyChanged
    {
        private string tagState;
        private string tagVersion;
        private string textWrite;

        private bool emptyIsVisible;
        private bool configIsVisible;

        //shall trigger the NFC toggling through the other parameters
        private bool otherParameters;

        /// <summary>
        /// COMMAND ON CLICK
        /// </summary>
        public ICommand RawJson
        {
            get { return new AsyncCommand(OpenRawJson); }
        }

        /// <summary>
        /// COMMAND ON CLICK
        /// </summary>
        public ICommand EasyDisable
        {
            get { return new AsyncCommand(EasyDisableTag); }
        }

        /// <summary>
        /// COMMAND ON CLICK
        /// </summary>
        public ICommand EasyEnable
        {
            get { return new AsyncCommand(EasyEnableTag); }
        }

        /// <summary>
        /// COMMAND ON CLICK
        /// </summary>
        public ICommand ScaniOS
        {
            get { return new AsyncCommand(StartNfciOS); }
        }

        /// <summary>
        /// COMMAND ON CLICK
        /// </summary>
        public ICommand WriteTag
        {
            get { return new AsyncCommand(GetDataAndWrite); }
        }

        /// <summary>
        /// COMMAND ON CLICK
        /// </summary>
        public ICommand ModifySensor
        {
            get { return new AsyncCommand(OpenSensorConfigPage); }
        }

        /// <summary>
        /// COMMAND ON CLICK
        /// </summary>
        public ICommand EraseTag
        {
            get { return new AsyncCommand(OnEraseTag); }
        }

        /// <summary>
        /// open the new view with the raw json data
        /// </summary>
        /// <returns></returns>
        private Task OpenRawJson()
        {
            return NavigationService.NavigateToAsync<ViewModel.Nfc.NfcRawJsonViewModel>(true);
        }

        private Task OpenPopUpLoadingRead()
        {
            return NavigationService.NavigateToPopupAsync<ViewModel.NfcLoadingViewModel>(true);
        }
        private Task OpenPopUpLoadingWrite()
        {
            return NavigationService.NavigateToPopupAsync<ViewModel.NfcLoadingWriteViewModel>(true);
        }

        private Task RemovePopup()
        {
            return NavigationService.RemovePopupAsync(true);
        }

        private Task OpenPopUpFail()
        {
            return NavigationService.NavigateToPopupAsync<ViewModel.NfcFailViewModel>(true);
        }

        private Task OpenPopUpWarning()
        {
            return NavigationService.NavigateToPopupAsync<ViewModel.NfcWarningViewModel>(true);
        }

        private Task OpenPopUpApproach()
        {
            return NavigationService.NavigateToPopupAsync<ViewModel.NfcApproachTagViewModel>(true);
        }

        private Task OpenSensorConfigPage()
        {
            return NavigationService.NavigateToAsync<ViewModel.SensorConfigViewModel>(true);
        }

        private Task OnHelpPage()
        {
            return NavigationService.NavigateToAsync<ViewModel.HelpViewModel>(true);
        }

        private Task OpenPopUpIncompatible()
        {
            return NavigationService.NavigateToPopupAsync<ViewModel.NfcIncompatibleTagViewModel>(true);
        }

        private Command helpTapped;

        /// <summary>
        /// Fire command for help target temp test
        /// </summary>
        public ICommand HelpTapped
        {
            get
            {
                return this.helpTapped ?? (this.helpTapped = new Command<string>(async (param) => await OnHelpTapped(param)));
            }
        }

        /// <summary>
        /// On help tapped
        /// </summary>
        /// <param name="helpTitle"></param>
        private async Task OnHelpTapped(string helpTitle)
        {
            DataHandler.getInstance().HelpTitle = helpTitle;
            await OnHelpPage();
        }

        /// <summary>
        /// The items.
        /// </summary>
        private ObservableCollection<Parameter> items =
            new ObservableCollection<Parameter>();

        /// <summary>
        /// Initializes a new instance of the <see cref="NfcConfigViewModel"/> class.
        /// </summary>
        public NfcConfigViewModel()
        {
            InitTextValue();
            InitSubscribeMessage();

            ConfigIsVisible = false;
            EmptyIsVisible = true;
            OtherParameters = false;
        }

        /// <summary>
        /// Hard init of value in this constructor
        /// </summary>
        private void InitTextValue()
        {
            this.TextWrite = MarkupExtension.TranslateExtension.GetLangRessource("TxtWriteTag");
            // Icon glyph string shown before any tag has been read.
            TagState = "\uF128";    //read
        }

        /// <summary>
        /// Register message subscription to manage calbacks
        /// They are therefore optional-like callbacks as they are not needed for all OS/devices
        /// </summary>
        private void InitSubscribeMessage()
        {
            // These subscriptions are never removed here, so each instance stays subscribed for
            // the life of the app.
            MessagingCenter.Subscribe<App, string>((App)Application.Current, "TagIsReading", OnReadingTag);
            MessagingCenter.Subscribe<App, string>((App)Application.Current, "TagReadOk", OnUpdateTag);
            MessagingCenter.Subscribe<App, string>((App)Application.Current, "TagReadNok", OnErrorReadTag);
            MessagingCenter.Subscribe<App, string>((App)Xamarin.Forms.Application.Current, "TagIsWriting", OnTagWriting);
            MessagingCenter.Subscribe<App, string>((App)Xamarin.Forms.Application.Current, "TagWriteOk", OnSucessTagWrite);
            MessagingCenter.Subscribe<App, string>((App)Xamarin.Forms.Application.Current, "TagWriteNok", OnFailTagWrite);
            MessagingCenter.Subscribe<App, string>((App)Application.Current, "LoraUpdateUi", OnUpdateLoraSensor);
            MessagingCenter.Subscribe<App, string>((App)Xamarin.Forms.Application.Current, "TagWriteIncompatible", OnIncompatibleTag);

        }

        /// <summary>
        /// update the UI with the given json string
        /// </summary>
        /// <param name="json">Json.</param>
        private void updateUi(string json)
        {
            // Items is cleared before the factory parses the new JSON, so stale parameters are not
            // shown during the rebuild.
            IsBusy = true;
            ConfigIsVisible = true;
            EmptyIsVisible = false;

            Items = new ObservableCollection<Parameter>();


            //get the TAG FACTORY init it with current tag configuration
            TagsFactory.getInstance().createTagFromJson(json);

            //update the raw data 
            MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "UpdateRawData", string.Empty);

        
            TagState = TagsFactory.getInstance().getTagActivation();
            TagVersion = TagsFactory.getInstance().getTagVersion();
            //show datalogger tabs
            showDatalogger(TagVersion);
            //get the UI factory
            Items = UiFactory.getInstance().generateExpandView();
            
            IsBusy = false;
        }
        //show datalogger tabs
        private void showDatalogger(string version)
        {
            // In this build configuration the datalogger tabs are left unchanged.
            if (AppConfiguration.IXVETIA_VERSION)
            {
                return;

            }

            // Only firmware versions listed in NEW_FIRM_BLE get the datalogger and security tabs.
            // All others have them cleared.
            if (Constants.FirmEla.NEW_FIRM_BLE.Contains(version))
            {
                MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "AddDataloggerSecuTabs", string.Empty);
            }
            else
            {
                MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "ClearTabsDataloggerSecu", string.Empty);
            }
        }

        /// <summary>
        /// Write data to component when write button is pressed
        /// </summary>
        /// <returns></returns>
        private async Task GetDataAndWrite()
        {
            IsBusy = true;
            // No version means no tag has been read yet, so the warning popup is shown instead.
            if (TagVersion == null || TagVersion == string.Empty)
            {
                await OpenPopUpWarning();
                IsBusy = false;
                return;
            }

            //check for errors ?
            string textErr = UiFactory.getInstance().validUi(Items);

            // validUi returns an empty string when all parameters are valid. Anything else is
            // shown and the write is skipped.
            if (!textErr.Equals(string.Empty))
            {
                showAlert("TxtErrorParameter", textErr);
                IsBusy = false;
                return;
            }
            // On Android the user is first asked to bring the tag close. Other platforms skip this
            // popup.
            if (Device.RuntimePlatform.Equals("Android"))
            {
                await OpenPopUpApproach();
            }

            UiFactory.getInstance().getUi(Items, null, null);
            IsBusy = false;
        }

        async void showAlert(string messageKey, string error = "")
        {
            await DialogService.ShowAlertAsync(MarkupExtension.TranslateExtension.GetLangRessource(messageKey) + error, MarkupExtension.TranslateExtension.GetLangRessource("TxtError"), "Ok");
        }

        /// <summary>
        /// When a tag read succeeded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="json"></param>
        private void OnUpdateTag(App sender, string json)
        {
            updateUi(json);
            // The returned task is not awaited, so the popup may still be closing after the
            // handler returns.
            RemovePopup();
        }

        /// <summary>
        /// Returns immediately. The loading popup is shown only on Android.
        /// </summary>
        private void OnReadingTag(App sender, string emptyString)
        {
            //show popup on long reading tasked for Android only
            if (Device.RuntimePlatform.Equals("Android"))
            {
                OpenPopUpLoadingRead();
            }        
        }
        private void OnErrorReadTag(App sender, string emptyString)
        {
            RemovePopup();
            OpenPopUpFail();
        }

        private void OnTagWriting(App sender, string emptyString)
        {
            //show popup on long reading tasked for Android only
            if (Device.RuntimePlatform.Equals("Android"))
            {
                OpenPopUpLoadingWrite();
            }
        }

        private void OnSucessTagWrite(App sender, string emptyString)
        {
            RemovePopup();
        }

        private void OnFailTagWrite(App sender, string emptyString)
        {
            RemovePopup();
            OpenPopUpFail();
        }

        private void OnIncompatibleTag(App sender, string emptyString)
        {
            RemovePopup();
            OpenPopUpIncompatible();
        }

        /// <summary>
        /// Triggered when the extra view updates the sensor propertie.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="enableSensors"></param>
        private void OnUpdateLoraSensor(App sender, string enableSensors)
        {
            // Only the first parameter that has a non-null PropertieSensors is updated.
            foreach (Parameter element in Items)
            {
                //the LoRa has been detected 'full fat' - directly computed from the LoRa component
                if (element.PropertieSensors != null)
                {
                    element.PropertieSensors = enableSensors;
                    break;
                }
            }
        }

        /// <summary>
        /// On the ble Write tag
        /// </summary>
        /// <returns></returns>
        private async Task EasyDisableTag()
        {
            IsBusy = true;
            if (TagVersion == null || TagVersion == string.Empty)
            {
                await OpenPopUpWarning();
                IsBusy = false;
                return;
            }

            if (Device.RuntimePlatform.Equals("Android"))
            {
                await OpenPopUpApproach();
            }


            //get the deep copy from the factory.
            //BLE implementation of the communication
            TagsFactory.getInstance().changeTagState(false);
            if (TagsFactory.getInstance().CurrentConfig != null)
            {
                //build a json with the config + the tag for the LoRa case

                string json = TagFactory.getInstance().getJson(TagsFactory.getInstance().CurrentConfig)
                    + "...r/json"
                    + TagFactory.getInstance().getJson(TagsFactory.getInstance().CurrentTag);
                MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "TagWrite", json);
            }
            else
            {
                MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "TagWrite", TagFactory.getInstance().getJson(TagsFactory.getInstance().CurrentTag));
            }
            // The icon changes as soon as the write is requested, not when it is confirmed.
            TagState = "\uF011";
            IsBusy = false;
        }

        /// <summary>
        /// On the Ble erase tag
        /// </summary>
        /// <returns></returns>
        private async Task OnEraseTag()
        {
            IsBusy = true;
            if (TagVersion == null || TagVersion == string.Empty)
            {
                await OpenPopUpWarning();
                IsBusy = false;
                return;
            }

            if (Device.RuntimePlatform.Equals("Android"))
            {
                await OpenPopUpApproach();
            }

            // An empty payload on "TagWrite" is the erase request.
            MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "TagWrite", string.Empty);
            IsBusy = false;
        }

        /// <summary>
        /// On the ble write tag
        /// </summary>
        private async Task EasyEnableTag()
        {
            IsBusy = true;
            if (TagVersion == null || TagVersion == string.Empty)
            {
                await OpenPopUpWarning();
                IsBusy = false;
                return;
            }

            if (Device.RuntimePlatform.Equals("Android"))
            {
                await OpenPopUpApproach();
            }

            //get the deep copy from the factory.
            //BLE implementation of the communication
            TagsFactory.getInstance().changeTagState(true);
            if (TagsFactory.getInstance().CurrentConfig != null)
            {
                //build a json with the config + the tag for the LoRa case

                string json = TagFactory.getInstance().getJson(TagsFactory.getInstance().CurrentConfig)
                    + "...r/json"
                    + TagFactory.getInstance().getJson(TagsFactory.getInstance().CurrentTag);
                MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "TagWrite", json);
            }
            else
            {
                MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "TagWrite", TagFactory.getInstance().getJson(TagsFactory.getInstance().CurrentTag));
            }
            TagState = "\uF00C";
            IsBusy = false;

        }

        private async Task StartNfciOS()
        {
            IsBusy = true;
            MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "StartNFCiOS", string.Empty);
            // The short delay keeps IsBusy visible while the iOS NFC session starts.
            await Task.Delay(50);
            IsBusy = false;
        }


        /// <summary>
        /// One and only read property (not the redundant TagInfo read 
        /// </summary>
        public string TagState
        {
            get { return this.tagState; }
            set
            {
                SetProperty(ref this.tagState, value);

            }
        }
        /// <summary>
        /// tag firmware version
        /// </summary>
        public string TagVersion
        {
            get { return this.tagVersion; }
            set
            {
                SetProperty(ref this.tagVersion, value);
            }
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        public ObservableCollection<Parameter> Items
        {
            get { return items; }
            set { SetProperty(ref items, value); }
        }

        /// <summary>
        ///  signals that we are toggling to Other parameters
        /// </summary>
        public bool OtherParameters
        {
            get { return this.otherParameters; }
            set
            {
                SetProperty(ref this.otherParameters, value);
            }
        }

        /// <summary>
        /// The text for the write button - when we are toggling the view
        /// </summary>
        public string TextWrite
        {
            get { return this.textWrite; }
            set
            {
                SetProperty(ref this.textWrite, value);
            }
        }

        /// <summary>
        /// shall signalte when there is no tag detected
        /// </summary>
        public bool EmptyIsVisible
        {
            get { return this.emptyIsVisible; }
            set
            {
                SetProperty(ref this.emptyIsVisible, value);
            }
        }
        /// <summary>
        /// the config tags view
        /// </summary>
        public bool ConfigIsVisible
        {
            get { return this.configIsVisible; }
            set
            {
                SetProperty(ref this.configIsVisible, value);
            }
        }
    }
}
