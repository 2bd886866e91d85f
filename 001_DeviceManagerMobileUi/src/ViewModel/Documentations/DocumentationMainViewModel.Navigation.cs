using Xamarin.Forms;
using DeviceManagerMobileUi.ViewModel.Base;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Documentations.Custom;

namespace DeviceManagerMobileUi.ViewModel.Documentations
{
    /// <summary>
    /// Page model for the documentation screen.
    /// </summary>
    public partial class DocumentationMainViewModel : ViewModelBase
    {
        /// <summary>
        /// The main NavigationPage's stack, on which OpenNewDocPage (DocumentationMainViewModel.cs) pushes the topic pages.
        /// </summary>
        INavigation _navigation => Application.Current.MainPage.Navigation;
    }
}
