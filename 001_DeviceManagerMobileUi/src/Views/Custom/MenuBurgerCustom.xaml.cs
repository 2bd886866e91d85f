/*
 * A popup menu page with two lists: a background tap returns true so the library closes the popup,
 * a cross label rotates as the popup opens and closes, and a tapped item is highlighted after all
 * items in both lists are reset.
 */
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.ViewModel.Custom;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Menu = DeviceManagerMobileUi.Model.Menu;

namespace DeviceManagerMobileUi.Views.Custom
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuBurgerCustom : PopupPage
    {
        public MenuBurgerCustom()
        {
            InitializeComponent();
        }

       protected override bool OnBackgroundClicked()
        {
            return true;
        }

         protected override void OnAppearingAnimationEnd()
        {
            base.OnAppearingAnimationEnd();
            // Turns 90 degrees over 200 ms once the opening animation ends.
            LabelCross.RotateTo(90, 200);
        }

        protected override void OnDisappearingAnimationBegin()
        {
            base.OnDisappearingAnimationBegin();
            // Turns back to 0 over 100 ms, so the next opening starts from 0.
            LabelCross.RotateTo(0, 100);
        }

        void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem below raises this event again with null, which stops here.
            if (e.SelectedItem == null)
                return;

            var selectedItem = ((ListView)sender).SelectedItem as Menu;

            // Both lists are reset, so only one item across them stays highlighted.
            foreach (Menu mi in configListView.ItemsSource)
            {
                mi.ColorBehind = Color.Transparent;
                mi.TextColor = Color.Black;
            }

            foreach (Menu mi in menuListView.ItemsSource)
            {
                mi.ColorBehind = Color.Transparent;
                mi.TextColor = Color.Black;
            }

            selectedItem.ColorBehind = (Color)Application.Current.Resources["ela_light_blue_opac"];
            selectedItem.TextColor = (Color)Application.Current.Resources["ela_dark_blue"];

            ((ListView)sender).SelectedItem = null;
        }

    }
}
