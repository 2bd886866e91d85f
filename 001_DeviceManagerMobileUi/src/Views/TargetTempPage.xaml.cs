/*
 * Page whose tap handlers briefly flash the tapped shape grey, and which sends and then
 * unsubscribes an UpdateDatalogger message when it leaves view.
 */
using DeviceManagerMobileUi.Utils;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace DeviceManagerMobileUi.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TargetTempPage : ContentPage
	{
		public TargetTempPage()
		{
			InitializeComponent();
		}

		async void Tapped_Icon(System.Object sender, System.EventArgs e)
		{
			(sender as XFShapeView.ShapeView).Color = (Color)Application.Current.Resources["ela_light_grey"];
			// The 50 ms pause lets the grey render before white is restored. Sender must be a
			// ShapeView, or the cast gives null and setting Color throws.
			await Task.Delay(50);
			(sender as XFShapeView.ShapeView).Color = (Color)Application.Current.Resources["ela_white"];
		}

		protected override void OnDisappearing()
		{
			// Sending before unsubscribing means the App's own UpdateDatalogger subscription still
			// receives this final message.
			MessagingCenter.Send((App)Application.Current, "UpdateDatalogger", string.Empty);
			MessagingCenter.Unsubscribe<App, string>((App)Application.Current, "UpdateDatalogger");
			base.OnDisappearing();
		}

		async void Tap_Write(System.Object sender, System.EventArgs e)
		{
			(sender as XFShapeView.ShapeView).Color = (Color)Application.Current.Resources["ela_light_grey"];
			await Task.Delay(50);
			(sender as XFShapeView.ShapeView).Color = (Color)Application.Current.Resources["ela_white"];
		}
	}
}
