using DeviceManagerMobileUi.Database;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Static;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModels;
using DeviceManagerMobileUi.ViewModelServices;
using MvvmHelpers.Commands;
using Rg.Plugins.Popup.Extensions;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DeviceManagerMobileUi.CustomControl;
using DeviceManagerMobileUi.Markup;
using ElaTagClassLibrary.Resources;
using DeviceManagerMobileUi.Effects;

namespace DeviceManagerMobileUi.Views
{
	[SuppressMessage("ReSharper", "AsyncConverter.AsyncWait")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExpoPolyPage : ContentPage
	{
		
	}
}
