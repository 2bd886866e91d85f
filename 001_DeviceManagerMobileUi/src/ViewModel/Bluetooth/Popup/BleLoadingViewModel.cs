/*
 * Backs the loading popup, whose text is copied once from DataHandler.PopupText when the popup is
 * created, so callers set that text before opening it.
 */
using DeviceManagerMobileUi.Controls;
using MvvmHelpers;

namespace DeviceManagerMobileUi.ViewModel.Bluetooth.Popup
{
    public class BleLoadingViewModel : Base.ViewModelBase
    {
        private string textLoading;
        public BleLoadingViewModel()
        {
            TextLoading = DataHandler.getInstance().PopupText;
        }
        public string TextLoading
        {
            get { return textLoading; }
            set { SetProperty(ref textLoading, value); }
        }
    }
}
