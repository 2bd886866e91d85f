using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DeviceManagerMobileUi.ViewModels;

namespace DeviceManagerMobileUi.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpoPolyPage : ContentPage
    {
        ExpoPolyViewModel polyModel;

        public ExpoPolyPage()
        {
            InitializeComponent();

            BindingContext = polyModel = new ExpoPolyViewModel();
        }

        /// <summary>
        /// Shared by the add and clear icons; each icon's own command also runs on the tap, so the
        /// list may not yet reflect the change when this scrolls.
        /// </summary>
        void Tapped_Icon(object sender, EventArgs e)
        {
            var lastItem = NfcList.ItemsSource?.Cast<object>().LastOrDefault();
            // An empty list, or no ItemsSource, gives null, so no scroll happens.
            if (lastItem != null)
                NfcList.ScrollTo(lastItem, ScrollToPosition.End, true);
        }

        void Tap_Write(object sender, EventArgs e)
        {
        }
    }
}
