using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DeviceManagerMobileUi.Views
{
    /// <summary>
    /// The LoRa sensors (SensorConfigViewModel.Items) with their check boxes. Ok hands the choice to
    /// the view model through "LoraUpdateSensor", which sends it on to the LoRa row ("LoraUpdateUi").
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SensorConfigPage : ContentPage
    {
        public SensorConfigPage()
        {
            InitializeComponent();
        }

        async void Confirm_Clicked(object sender, EventArgs e)
        {
            MessagingCenter.Send((App)Application.Current, "LoraUpdateSensor", string.Empty);
            // The view model subscribes on each opening of the page: this opening is done.
            MessagingCenter.Unsubscribe<App, string>((App)Application.Current, "LoraUpdateSensor");
            await Navigation.PopAsync();
        }
    }
}
