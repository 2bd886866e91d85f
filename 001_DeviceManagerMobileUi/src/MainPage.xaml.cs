/*
 * Builds the XAML home page, then starts a background routine that checks location and storage
 * permissions in turn and requests each one if needed. Every time the page appears, it sends a
 * "StopScanner" message through MessagingCenter. The tap handlers give feedback by switching a
 * colour for 50 ms and then setting it back.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using DeviceManagerMobileUi.ViewModel;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using static Plugin.Permissions.CrossPermissions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi
{
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
            // requestPermission is async void, so the constructor returns before any permission
            // prompt finishes.
            requestPermission();
        }

        protected override void OnAppearing()
        {
            // Subscribers receive this only if they register with sender type App and a string
            // argument; the argument here is empty.
            MessagingCenter.Send<App, String>((App)Application.Current, "StopScanner", string.Empty);
            base.OnAppearing();
        }


        async void Tapped_Nfc(object sender, EventArgs e)
        {
            ((XFShapeView.ShapeView)sender).Color = (Color)Application.Current.Resources["ela_light_grey"];
            // Both handlers cast sender to ShapeView, so they must be attached only to ShapeView
            // elements.
            await Task.Delay(50);
            ((XFShapeView.ShapeView)sender).Color = (Color)Application.Current.Resources["ela_white"];
        }

        async void Tapped_Ble(object sender, EventArgs e)
        {
            ((XFShapeView.ShapeView)sender).Color = (Color)Application.Current.Resources["ela_light_grey"];
            await Task.Delay(50);
            ((XFShapeView.ShapeView)sender).Color = (Color)Application.Current.Resources["ela_white"];
        }

        async void Tapped_Help(object sender, EventArgs e)
        {
            ((Label)sender).TextColor = (Color)Application.Current.Resources["ela_light_blue"];
            // The label always ends black, whatever colour it had before the tap.
            await Task.Delay(50);
            ((Label)sender).TextColor = Color.Black;
        }

        async void requestPermission()
        {
            // Current is CrossPermissions.Current, brought in by the using static directive.
            var permission = await Current.CheckPermissionStatusAsync(Permission.Location);
            // Any status outside these four, such as Granted, skips the request.
            if (permission.Equals(PermissionStatus.Unknown) || permission.Equals(PermissionStatus.Denied) || permission.Equals(PermissionStatus.Disabled) || permission.Equals(PermissionStatus.Restricted))
            {
                await Current.RequestPermissionsAsync(Permission.Location);
            }

            // Storage is checked only after the location request has been awaited, so the two
            // prompts come one after the other.
            permission = await Current.CheckPermissionStatusAsync(Permission.Storage);
            if (permission.Equals(PermissionStatus.Unknown) || permission.Equals(PermissionStatus.Denied) || permission.Equals(PermissionStatus.Disabled) || permission.Equals(PermissionStatus.Restricted))
            {
                await Current.RequestPermissionsAsync(Permission.Storage);
            }
        }


    }
}
