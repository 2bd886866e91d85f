/*
 * Popup that sends the datalogger start command over Bluetooth with a chosen date, time and
 * offset, then reports the outcome in another popup. A "DataReceived" subscription made in the
 * constructor records the reply in the sucess field. OnSendCommand resets that field before
 * sending and reads it after a fixed one-second wait. The text for each follow-up popup is handed
 * over through DataHandler.PopupText before navigating.
 */
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.MarkupExtension;
using DeviceManagerMobileUi.Service.Navigation;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Base;
using BleConnected = ElaTagClassLibrary.ElaTags.Bluetooth.Commands.BleConnected;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.ViewModel.Bluetooth.Popup
{
    public class DataloggerStartViewModel : ViewModelBase
    {
        /// <summary>
        /// Reply state: 0 means no reply seen since the last send, 1 means a reply without DENIED
        /// or WRONG, and 2 means a reply containing either word.
        /// </summary>
        private int sucess;

        /// <summary>
        /// A new command is created on every get; it only closes the current popup.
        /// </summary>
        public ICommand ClosePopup
        {
            get
            {
                return new AsyncCommand(OnClosePopup);
            }
        }

        private Task RemovePopup()
            => NavigationService.RemovePopupAsync(animate: true);

        private Task OpenPopUpLoading()
            => NavigationService.NavigateToPopupAsync<BleLoadingViewModel>(animate: true);

        private Task OpenFailPage()
            => NavigationService.NavigateToPopupAsync<BleFailViewModel>(animate: true);

        private Task OpenSucessPage()
            => NavigationService.NavigateToPopupAsync<BleSucessCmdViewModel>(animate: true);

        public ICommand SendStartDatalogger
        {
            get
            {
                return new AsyncCommand(OnSendCommand);
            }
        }

        private DateTime actualDate;
        private TimeSpan actualTime;
        private List<string> itemsSource;
        private String itemSelected;

        public TimeSpan ActualTime
        {
            get { return actualTime; }
            set
            {
                SetProperty(ref actualTime, value);
            }
        }

        public DateTime ActualDate
        {
            get { return actualDate; }
            set
            {
                SetProperty(ref actualDate, value);
            }
        }

        public List<string> ItemsSource
        {
            get { return itemsSource; }
            set
            {
                SetProperty(ref itemsSource, value);
            }
        }

        public String ItemSelected
        {
            get { return itemSelected; }
            set
            {
                SetProperty(ref itemSelected, value);
            }
        }

        /// <summary>
        /// Offsets offered in the picker; index 1, "+01:00", is the default selected in the
        /// constructor.
        /// </summary>
        private List<String> timeZone = new List<string>
        {
         "+00:00",
         "+01:00",
         "+02:00",
         "+03:00",
         "+04:00",
         "+05:00",
         "+06:00",
         "+07:00",
         "+08:00",
         "+09:00",
         "+10:00",
         "+11:00",
         "+12:00",
         "-01:00",
         "-02:00",
         "-03:00",
         "-04:00",
         "-05:00",
         "-06:00",
         "-07:00",
         "-08:00",
         "-09:00",
         "-10:00",
         "-11:00",
         "-12:00"
        };

        /// <summary>
        /// Defaults the picker to the device's current local date and time of day.
        /// </summary>
        public DataloggerStartViewModel()
        {
            InitSubscribeMessage();
            ActualDate = DateTime.Now.Date;
            ActualTime = DateTime.Now.TimeOfDay;
            ItemsSource = timeZone;
            ItemSelected = timeZone[1];
        }

        private void InitSubscribeMessage()
        {
            MessagingCenter.Subscribe<App, String>(Application.Current, "DataReceived", OnDataReceived);
        }

        /// <summary>
        /// Any reply counts, not only one to this command, and the last reply before the check
        /// wins. A reply containing neither word is treated as success.
        /// </summary>
        private void OnDataReceived(App app, String data)
        {
            if (data.Contains("DENIED") || data.Contains("WRONG"))
            {
                sucess = 2;
            }
            else
            {
                sucess = 1;
            }
        }

        private async Task OnClosePopup()
        {
            IsBusy = true;
            await RemovePopup();
            IsBusy = false;
        }

        /// <summary>
        /// The loading popup is removed in every outcome before the result popup opens, and IsBusy
        /// stays true for the whole flow.
        /// </summary>
        private async Task OnSendCommand()
        {
            IsBusy = true;
            DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtPopupLoadDatalogger");
            await OpenPopUpLoading();

            // Builds a leading space, the date part before the first space, the time without
            // fractional seconds, then the offset. For 14:05:30.1234 the time part is "14:05:30".
            String sendOption = " "
                + ActualDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)
                + " "
                + ActualTime.ToString().Split('.')[0]
                + " "
                + ItemSelected;
            // A reply to an earlier command no longer counts.
            sucess = 0;
            sendCmdPwd(BleConnected.ElaBleAvailableCommand.DATALOGGER_START_STR, sendOption);

            // Replies arriving after this one-second window are not considered, so a slow device
            // leaves sucess at 0 and the connection error is shown.
            await Task.Delay(1000);

            if (sucess == 1)
            {
                await RemovePopup();
                DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtSucessDatalogStart");
                await OpenSucessPage();
            }
            else if (sucess == 2)
            {
                await RemovePopup();
                DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtFailReport");
                await OpenFailPage();
            }
            else if (sucess == 0)
            {
                await RemovePopup();
                DataHandler.getInstance().PopupText = TranslateExtension.GetLangRessource("TxtConnectionError");
                await OpenFailPage();
            }
            IsBusy = false;
        }

        /// <summary>
        /// Concatenates the command, the stored datalogger password and the option with no
        /// separator of its own; the option supplies its own leading space.
        /// </summary>
        private void sendCmdPwd(String cmd, String opt = "")
        {
            this.BluetoothService.SendCommand(cmd + DataHandler.getInstance().DataloggerPassword + opt);
        }
    }
}
