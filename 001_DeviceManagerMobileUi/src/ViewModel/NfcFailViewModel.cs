/*
 * Backs the popup shown after a failed tag read or write. Its one command, ClosePopup, removes the
 * popup through NavigationService and keeps IsBusy true until that completes.
 */
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Base;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DeviceManagerMobileUi.ViewModel
{
    public class NfcFailViewModel : ViewModelBase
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
