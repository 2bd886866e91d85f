/*
 * Loading popup whose text is copied from DataHandler.PopupText when the view model is created, so
 * the caller must set that text before navigating. Later changes to PopupText do not update
 * TextLoading. ProgressValue and TextLoading are bindable through SetProperty, and ClosePopup
 * removes the popup.
 */
using DeviceManagerMobileUi.Service.Navigation;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Base;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DeviceManagerMobileUi.ViewModel.Bluetooth.Popup
{
    public class ExportLoadingViewModel : ViewModelBase
    {
        public ICommand ClosePopup
        {
            get
            {
                return new AsyncCommand(OnClosePopup);
            }
        }

        private Task RemovePopup()
            => NavigationService.RemovePopupAsync(animate: true);

        public ExportLoadingViewModel()
        {
            TextLoading = DeviceManagerMobileUi.Controls.DataHandler.getInstance().PopupText;
        }

        private String text;
        private float progressValue;

        public String TextLoading
        {
            get { return text; }
            set
            {
                SetProperty(ref text, value);
            }
        }

        public float ProgressValue
        {
            get { return progressValue; }
            set
            {
                SetProperty(ref progressValue, value);
            }
        }

        /// <summary>
        /// IsBusy is true while the popup removal animation is awaited.
        /// </summary>
        private async Task OnClosePopup()
        {
            IsBusy = true;
            await RemovePopup();
            IsBusy = false;
        }
    }
}
