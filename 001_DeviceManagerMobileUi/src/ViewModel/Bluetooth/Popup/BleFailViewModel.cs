/*
 * Backs the failure popup: it shows the text the caller put in DataHandler.PopupText before
 * opening it and removes itself when dismissed.
 */
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.MarkupExtension;
using DeviceManagerMobileUi.Utils;
using MvvmHelpers;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;

namespace DeviceManagerMobileUi.ViewModel.Bluetooth.Popup
{
    public class BleFailViewModel : Base.ViewModelBase
    {
        private string failText;
        /// <summary>
        /// A new AsyncCommand is created on every read of this property.
        /// </summary>
        public ICommand ClosePopup => new AsyncCommand(OnClosePopup);
        private Task RemovePopup()
        {
            return NavigationService.RemovePopupAsync(true);
        }
        public BleFailViewModel()
        {
            // The text is read once here, so a later change to PopupText does not update an open
            // popup.
            FailText = DataHandler.getInstance().PopupText;
        }
        private async Task OnClosePopup()
        {
            IsBusy = true;
            await RemovePopup();
            IsBusy = false;
        }
        public string FailText
        {
            get { return failText; }
            set { SetProperty(ref failText, value); }
        }
    }
}
