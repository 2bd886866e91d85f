/*
 * Backs the success popup: it shows the DataHandler.PopupText current at creation and removes
 * itself when closed.
 */
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Utils;
using MvvmHelpers;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;

namespace DeviceManagerMobileUi.ViewModel.Bluetooth.Popup
{
    public class BleSucessCmdViewModel : Base.ViewModelBase
    {
        /// <summary>
        /// Each read of this property returns a new AsyncCommand.
        /// </summary>
        public ICommand ClosePopup => new AsyncCommand(OnClosePopup);
        private Task RemovePopup()
        {
            return NavigationService.RemovePopupAsync(true);
        }
        private string textPopup;
        public BleSucessCmdViewModel()
        {
            TextPopup = DataHandler.getInstance().PopupText;
        }
        private async Task OnClosePopup()
        {
            // IsBusy is set only around the removal; if RemovePopupAsync throws, it stays true.
            IsBusy = true;
            await RemovePopup();
            IsBusy = false;
        }
        public string TextPopup
        {
            get { return textPopup; }
            set { SetProperty(ref textPopup, value); }
        }
    }
}
