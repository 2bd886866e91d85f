/*
 * Event handler that scrolls NfcList so its last item sits at the bottom of the view, with
 * animation.
 */
using System;
using System.Linq;

using Xamarin.Forms;

namespace DeviceManagerMobileUi.Views
{
    public partial class ExpoPolyPage : ContentPage
    {
        void ScrollToLastItem(object sender, EventArgs e)
        {
            var lastItem = NfcList.ItemsSource?.Cast<object>().LastOrDefault();
            // A null or empty source yields no item, so the scroll is skipped.
            if (lastItem != null)
                NfcList.ScrollTo(lastItem, ScrollToPosition.End, true);
        }
    }
}
