using DeviceManagerMobileUi.ViewModels;
using ElaTag.Interfaces.ViewModel;
using Plugin.Permissions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NfcConfigPage : TabbedPage
    {
    }
}
