/*
 * Code-behind for a Xamarin.Forms page. Tapped shape views briefly flash between two colours from
 * the app resources, and the text of two entries is relayed through MessagingCenter. Each entry
 * sends its text under its own message name. When the page disappears, it sends "UpdatePolyExp"
 * with an empty string and then removes the App's subscription to that message.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpoPolyPage : ContentPage
    {
        public ExpoPolyPage()
        {
            InitializeComponent();
        }

        async void Tapped_Icon(object sender, EventArgs e)
        {
            var sv = (XFShapeView.ShapeView)sender;
            // The sender must be a ShapeView, or this cast throws InvalidCastException.
            sv.Color = (Color)Application.Current.Resources["ela_light_grey"];
            // The 50 ms pause lets the grey show before the colour reverts to white.
            await Task.Delay(50);
            sv.Color = (Color)Application.Current.Resources["ela_white"];
            ScrollToLastItem(sender, e);
        }

        protected override void OnDisappearing()
        {
            // Sending before unsubscribing lets a subscription held by the App instance still
            // receive this message.
            MessagingCenter.Send((App)Application.Current, "UpdatePolyExp", string.Empty);
            MessagingCenter.Unsubscribe<App, string>((App)Application.Current, "UpdatePolyExp");
            base.OnDisappearing();
        }

        void Entry_TextChangedDec(object sender, TextChangedEventArgs e)
        {
            // Sent on every text change, carrying the entry's full current text rather than just
            // the changed part.
            MessagingCenter.Send((App)Application.Current, "EntryChangedDec", ((Entry)sender).Text);
        }

        void Entry_TextChangedExpo(object sender, TextChangedEventArgs e)
        {
            MessagingCenter.Send((App)Application.Current, "EntryChangedExpo", ((Entry)sender).Text);
        }

        async void Tap_Write(object sender, EventArgs e)
        {
            var sv = (XFShapeView.ShapeView)sender;
            sv.Color = (Color)Application.Current.Resources["ela_light_grey"];
            await Task.Delay(50);
            sv.Color = (Color)Application.Current.Resources["ela_white"];
        }
    }
}
