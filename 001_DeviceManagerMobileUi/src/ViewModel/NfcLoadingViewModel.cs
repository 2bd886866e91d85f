/*
 * Adds nothing to ViewModelBase; backs the Android tag-reading popup.
 */
using DeviceManagerMobileUi.ViewModel.Base;

namespace DeviceManagerMobileUi.ViewModel
{
    public class NfcLoadingViewModel : ViewModelBase
    {

    }
}
