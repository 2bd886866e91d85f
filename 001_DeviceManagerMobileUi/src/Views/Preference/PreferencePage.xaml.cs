/*
 * Code-behind for a preference page that builds its XAML-defined layout on construction and
 * handles tap events, toggling a star label's color.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System;
using System.Linq;
using ElaTagClassLibrary.Commons;
using Acr.UserDialogs;
using System.Reactive.Linq;
using DeviceManagerMobileUi.MarkupExtension;
using static Xamarin.Essentials.Permissions;
using Plugin.Permissions.Abstractions;

namespace DeviceManagerMobileUi.Views.Preference
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreferencePage : ContentPage
    {
        public PreferencePage()
        {
            InitializeComponent();
        }

        void ItemTapped(object sender, EventArgs e)
        {
            // The sender must be a Grid whose first child is a Label, or the casts or First()
            // throw.
            var grid = (Grid)sender;
            var label = (Label)grid.Children.First();
        }

        void StarTappedSw(object sender, EventArgs e)
        {
            var label = (Label)sender;

            // Any color other than gold turns gold, so only a gold label goes back to black.
            if(label.TextColor == Color.Gold)
            {
                label.TextColor = Color.Black;
            }
            else
            {
                label.TextColor = Color.Gold;
            }
        }
    }
}
