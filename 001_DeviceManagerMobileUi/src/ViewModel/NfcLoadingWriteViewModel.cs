/*
 * Adds nothing to ViewModelBase; backs the Android tag-writing popup.
 */
using DeviceManagerMobileUi.ViewModel.Base;

namespace DeviceManagerMobileUi.ViewModel
{
    public class NfcLoadingWriteViewModel : ViewModelBase
    {

    }
}
