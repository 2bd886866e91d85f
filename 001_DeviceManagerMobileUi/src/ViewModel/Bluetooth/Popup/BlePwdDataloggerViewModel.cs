/*
 * Asks for the datalogger password, checks it with the tag and, if it is accepted, stores it and
 * opens the datalogger page. OnAskPopup resets a shared status field, sends the check command and
 * waits half a second. Meanwhile OnDataReceived sets that field from any reply that arrives. The
 * status read after the wait decides between the datalogger page, a bad-password popup and a
 * connection-error popup.
 */
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.MarkupExtension;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Utils;
using MvvmHelpers;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using ElaTagClassLibrary.ElaTags.Bluetooth.Commands.BleConnected;

namespace DeviceManagerMobileUi.ViewModel.Bluetooth.Popup
{
    public class BlePwdDataloggerViewModel : Base.ViewModelBase
    {
        public ICommand ClosePopup => new AsyncCommand(OnClosePopup);
        private Task RemovePopup()
        {
            return NavigationService.RemovePopupAsync(true);
        }
        private Task OpenPopUpLoading()
        {
            return NavigationService.NavigateToPopupAsync<BleLoadingViewModel>(true);
        }
        private Task OpenDataloggerPage()
        {
            return NavigationService.NavigateToAsync<DataloggerPageViewModel>(true);
        }
        private Task OpenFailPage()
        {
            return NavigationService.NavigateToPopupAsync<BleFailViewModel>(true);
        }
        private string password;
        public ICommand AskPwd => new AsyncCommand(OnAskPopup);
        public BlePwdDataloggerViewModel()
        {
            InitSubscribeMessage();
        }

        private void InitSubscribeMessage()
        {
            // Listens for "DataReceived" messages sent with an App sender. Application.Current is
            // registered as the subscriber rather than this view model.
            MessagingCenter.Subscribe<App, string>(Application.Current, "DataReceived", OnDataReceived);
        }
        /// <summary>
        /// 0 means no reply since the last send, 1 a reply without "DENIED", and 2 a reply
        /// containing it.
        /// </summary>
        int sucess;
        private void OnDataReceived(App app, string data)
        {
            // Any reply that does not contain "DENIED" counts as acceptance, whatever else it
            // says.
            if (data.Contains("DENIED"))
            {
                sucess = 2;
                return;
            }
            sucess = 1;
        }
        private async Task OnAskPopup()
        {
            IsBusy = true;
            // Set before the loading popup opens, because BleLoadingViewModel reads it on
            // construction.
            DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtPopupPwd");
            await OpenPopUpLoading();
            // Only a 500 ms wait follows, and a reply that arrives later is treated as a
            // connection error. A reply to an earlier try no longer counts.
            sucess = 0;
            // C# concatenation turns a null password into an empty string, so an untouched field
            // still sends the command followed by a space.
            BluetoothService.SendCommand(ElaBleAvailableCommand.READ_REPORT_RES_STR + " " + password);
            await Task.Delay(500);
            if (sucess == 1)
            {
                await RemovePopup();
                // Stored with a leading space, because the report view models append it directly
                // after a command name.
                DataHandler.getInstance().DataloggerPassword = " " + password;
                await OpenDataloggerPage();
                
            }
            else if (sucess == 2)
            {
                await RemovePopup();
                // The fail popup reads PopupText when it is created, so the message is set after
                // the loading popup is removed and before the fail popup opens.
                DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtBadPwd");
                await OpenFailPage();
            }
            else if(sucess == 0)
            {
                await RemovePopup();
                DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtConnectionError");
                await OpenFailPage();
            }

            IsBusy = false;
        }
        private async Task OnClosePopup()
        {
            IsBusy = true;
            await RemovePopup();
            IsBusy = false;
        }
        public string Password
        {
            get { return password; }
            set { SetProperty(ref password, value); }
        }
    }
}
