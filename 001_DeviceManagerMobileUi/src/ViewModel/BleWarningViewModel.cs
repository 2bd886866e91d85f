/*
 * Backs a popup with a single close action: ClosePopup sets IsBusy, awaits removal of the current
 * popup through the navigation service, then clears IsBusy once removal finishes.
 */
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Base;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.ViewModel
{
    public class BleWarningViewModel: ViewModelBase
    {
        public ICommand ClosePopup => new AsyncCommand(OnClosePopup);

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
