/*
 * Backs the security tab, which writes a BLE password to a tag. On construction, initBle fills
 * PropertieNameS and PropertieValueS with localized strings from TagBleConstants, and TextWrite
 * gets a translated button label. The WriteTagSecurity command validates PropertieValueS with
 * TagBluetoothRules.matchBluetoothPassword. If that fails, it shows a translated error naming the
 * field. Otherwise it hands a Security object holding the password to UiFactory and, on Android
 * only, opens the NfcApproachTag popup. HelpTapped stores the tapped title in DataHandler before
 * opening the help page.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using DeviceManagerMobileUi.ViewModel.Base;
using DeviceManagerMobileUi.Ela;
using DeviceManagerMobileUi.MarkupExtension;
using DeviceManagerMobileUi.Ui.Nfc;
using DeviceManagerMobileUi.Model;
using System.Windows.Input;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.Controls;

namespace DeviceManagerMobileUi.ViewModel
{
    // Page Security
    public class TabsSecurityViewModel : ViewModelBase
    {
        // BTN Write Record
        string textWrite;

        public ICommand WriteTagSecurity
        {
            get
            {
                // A new AsyncCommand is built on every read of this property.
                return new AsyncCommand(GetDataAndWriteSecurity);
            }

        }

        private Task OpenPopUpApproach()
        {
            return NavigationService.NavigateToPopupAsync<NfcApproachTagViewModel>(true);
        }

        //NAVIGATION aide
        private Task OnHelpPage()
        {
            return NavigationService.NavigateToAsync<HelpViewModel>(true);
        }

        Command helpTapped;

        public ICommand HelpTapped
        {
            get
            {
                return helpTapped ??
                    (helpTapped = new Command<string>(async (param) => await OnHelpTapped(param)));
            }
        }

        async Task OnHelpTapped(string helpTitle)
        {
            // The title is stored in the shared DataHandler instance before navigation, so it is
            // already set when the help page opens.
            DataHandler.getInstance().HelpTitle = helpTitle;
            await OnHelpPage();
           
        }

        // Security
        string propertieName = string.Empty;
        string propertieValue = string.Empty;
        public TabsSecurityViewModel()
        {
            initBle();
            TextWrite = TranslateExtension.GetLangRessource("TxtWriteTag");
        }

        public void initBle()
        {
            PropertieNameS = ElaTagClassLibrary.ElaTags.Bluetooth.TagBleConstants.getLocalizedParameterName(ElaTagClassLibrary.ElaTags.Bluetooth.TagBleConstants.KEY_TAG_BLE_SECURITY);
            // PropertieValueS starts as the localized name of CONST_VAL_BLE_SECURITY_PWD, and
            // validSecurity tests that text until the user edits it.
            PropertieValueS = ElaTagClassLibrary.ElaTags.Bluetooth.TagBleConstants.getLocalizedParameterName(ElaTagClassLibrary.ElaTags.Bluetooth.TagBleConstants.CONST_VAL_BLE_SECURITY_PWD);
        }

        async Task GetDataAndWriteSecurity()
        {
            // IsBusy stays true for the whole command and is reset on both the error path and the
            // normal end.
            IsBusy = true;

            /// Check if value are good
            string invalidField = validSecurity();
            // validSecurity returns string.Empty when the password passes, and otherwise returns
            // the display name of the field that failed.
            if(!invalidField.Equals(string.Empty))
            {
                showAlert("TxtErrorParameter", invalidField);
                IsBusy = false;
                return;
            }
            else
            {
                // Asynchrone
                UiFactory.getInstance().getUi(null, getFromUiSecurity(), null);
                // The approach popup is opened only on Android; on other platforms the method ends
                // after the hand-off.
                if (Device.RuntimePlatform.Equals("Android"))
                {
                    // Ouvrir fenetre de recherche tag
                    await OpenPopUpApproach();
                }
            }

            IsBusy = false;
        }
      
        // Error
        private async void showAlert(string messageKey, string error = "")
        {
            // The message is the translated messageKey text with error appended directly, for
            // example TxtErrorParameter's text followed by the field name. Because showAlert is
            // async void, the caller does not wait for the dialog and clears IsBusy right away.
            await DialogService.ShowAlertAsync(TranslateExtension.GetLangRessource(messageKey) + error, TranslateExtension.GetLangRessource("TxtError"), "Ok");
        }
        #region Verification
        /// <summary>
        /// Only the password is checked, and PropertieNameS is returned when the check fails.
        /// </summary>
        private string validSecurity()
        {
            string invalidField = string.Empty;

            if (!ElaTagClassLibrary.ElaTags.Bluetooth.Rules.TagBluetoothRules.matchBluetoothPassword(PropertieValueS))
            {
                invalidField = PropertieNameS;
            }

            return invalidField;
        }

        ElaTagClassLibrary.ElaTags.Common.Configuration.Security getFromUiSecurity()
        {
            ElaTagClassLibrary.ElaTags.Common.Configuration.Security currentSecurity = new ElaTagClassLibrary.ElaTags.Common.Configuration.Security();
          
                // Only PasswordBLE is set; the other members of Security keep whatever its
                // constructor gives them.
                currentSecurity.PasswordBLE = PropertieValueS;
       
            return currentSecurity;
        }
        #endregion

        #region Method for Display
        public string PropertieNameS
        {
            get
            {
                return propertieName;
            }
            set
            {
                SetProperty(ref propertieName, value);
            }
        }

        public string PropertieValueS
        {
            get
            {
                return propertieValue;
            }
            set
            {
                SetProperty(ref propertieValue, value);
            }
        }

        public string TextWrite
        {
            get { return textWrite; }
            set { SetProperty(ref textWrite, value); }
        }
        #endregion

    }
}
