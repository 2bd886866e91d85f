/*
 * Backs the popup shown for an incompatible tag. Its one command, ClosePopup, removes the popup
 * through NavigationService and keeps IsBusy true until the removal completes.
 */
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Base;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DeviceManagerMobileUi.ViewModel
{
    public class NfcIncompatibleTagViewModel : ViewModelBase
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
            await RemovePopup();
            IsBusy = false;
        }
    }
}
