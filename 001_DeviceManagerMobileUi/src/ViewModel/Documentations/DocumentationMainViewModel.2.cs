using Xamarin.Forms;
using DeviceManagerMobileUi.ViewModel.Base;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Documentations.Custom;

namespace DeviceManagerMobileUi.ViewModel.Documentations
{
    /// <summary>
    /// Page model for the documentation screen.
    /// </summary>
    public class DocumentationMainViewModel : ViewModelBase
    {
        /// <summary>
        /// Does nothing when called.
        /// </summary>
        public void OpenNewDocPage(string title)
        {
        }
    }
}
