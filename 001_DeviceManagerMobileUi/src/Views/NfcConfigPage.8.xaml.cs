using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DeviceManagerMobileUi.Ui;
using Autofac;
using DeviceManagerMobileUi.Appl.Commands;
using DeviceManagerMobileUi.Core;
using ElaPublic.Devices.Common;
using DeviceManagerMobileUi.Appl.Dto;
using ElaSofware.Protocols.Dlms.Nfc.Common;
using ElaPublic.Protocols.Dlms.Nfc;
using static DeviceManagerMobileUi.Resources.AppResources;
using ElaSoftware.Common.Licenses;

namespace DeviceManagerMobileUi.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NfcConfigPage : TabbedPage {
    }
}
