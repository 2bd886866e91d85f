using System.Reactive;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MvvmHelpers;

using ElaTagClassLibrary;

using DeviceManagerMobileUi.Services.Memory;
using DeviceManagerMobileUi.Services.Bluetooth;
using DeviceManagerMobileUi.Views.Popups;

namespace DeviceManagerMobileUi.Views.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabsDatalogger : ContentPage
    {
    }
}
