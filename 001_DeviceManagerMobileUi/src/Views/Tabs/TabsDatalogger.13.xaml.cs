using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabsDatalogger : ContentPage
    {
    }
}
