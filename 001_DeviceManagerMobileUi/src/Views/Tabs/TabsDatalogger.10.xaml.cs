using Acr.UserDialogs;
using DeviceManagerMobileUi.Models;
using DeviceManagerMobileUi.ViewModels;
using ElaSoftwareCommon;
using ElaSoftwareCommon.NFC.Datalogger;
using ElaSoftwareCommon.NFC.Datalogger.Enumerations;
using ElaSoftwareCommon.NFC.Datalogger.Models;
using ElaSoftwareCommon.NFC.Datalogger.NfcCommands;
using ElaSoftwareCommon.NFC.Datalogger.NfcCommands.Base;
using ElaSoftwareCommon.NFC.Datalogger.NfcCommands.Responses;
using ElaTagClassLibrary.NFCTags;
using MvvmHelpers;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabsDatalogger : ContentPage
    {
    }
}
