/*
 * A menu button that, when tapped, fades and scales in a circle shape, rotates the tapped layout
 * and opens a popup menu. After a short pause it reverses both animations. ShapeColor raises
 * change notification, so XAML bound to this control picks up new values.
 */
using System;
using System.Threading.Tasks;
using DeviceManagerMobileUi.Utils;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XFShapeView;

namespace DeviceManagerMobileUi.Views.Custom
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ButtonMenuCustom : AbsoluteLayout
    {
        /// <summary>
        /// One menu instance is created per button and reused on every tap.
        /// </summary>
        private MenuBurgerCustom Menu = new MenuBurgerCustom();
        private Color shapeColor;

        public ButtonMenuCustom()
        {
            InitializeComponent();
            BindingContext = this;
            
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Reset opacity so each tap's fade starts from invisible.
            ShapeCircle.Opacity = 0;
            var layout = (Xamarin.Forms.AbsoluteLayout) sender;
            
            // The reverse animation waits for all three 300 ms animations and for the menu push
            // (or its skip).
            await Task.WhenAll(
                ShapeCircle.FadeTo(1, 300),//0-1
                ShapeCircle.ScaleTo(1, 300),//0-1
                layout.RotateTo(-90, 300), //0-360
                OpenMenu()
                );
            await Task.Delay(200);
           await Task.WhenAll(
                ShapeCircle.FadeTo(0, 300),//0-1
                ShapeCircle.ScaleTo(0, 300),//0-1
                layout.RotateTo(0, 300)//0-360
            );

            
        }
        
        private async Task OpenMenu()
        {
            // Pushing only when no popup is open keeps repeated taps from stacking menus.
            if (PopupNavigation.Instance.PopupStack.Count.Equals(0))
            {
                await PopupNavigation.Instance.PushAsync(Menu);
            }
        }

        public Color ShapeColor
        {
            get => shapeColor;
            set
            {
                shapeColor = value;
                OnPropertyChanged(nameof(ShapeColor));
            }
        }
    }
}
