/*
 * Backs a popup with one command that broadcasts "WriteCancel" and then removes the popup.
 */
using DeviceManagerMobileUi.ViewModel.Base;
using System.Windows.Input;
using Xamarin.Forms;
using DeviceManagerMobileUi.Utils;
using System.Threading.Tasks;

namespace DeviceManagerMobileUi.ViewModel
{
    public class NfcApproachTagViewModel : ViewModelBase
    {
        public ICommand ClosePopup
        {
            get { return new AsyncCommand(OnClosePopup); }
        }

        private Task RemovePopup()
        {
            return NavigationService.RemovePopupAsync(true);
        }

        private async Task OnClosePopup()
        {
            IsBusy = true;
            // Sent before the popup is removed, so WriteCancel subscribers get the message even if
            // the removal throws.
            MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "WriteCancel", string.Empty);
            await RemovePopup();
            IsBusy = false;
        }
    }
}
