/*
 * Xamarin.Forms page whose controls are declared in XAML, which is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DeviceManagerMobileUi.Utils;
using SkiaSharp;
using Xamarin.Essentials;
using Autofac;

namespace DeviceManagerMobileUi.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NfcRawJsonPage : ContentPage
	{
		public NfcRawJsonPage ()
		{
			// Builds the XAML-declared controls; without this call the page would show nothing.
			InitializeComponent ();
		}
	}
}
