/*
 * Holds a menu entry's icon and name, with a background colour and a text colour for binding. Only
 * the two colours raise PropertyChanged, and they start as transparent and black. PictoRoom and
 * NameRoom do not notify, so changing them after binding does not refresh the view.
 */
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Model
{
    public class Menu : BindableObject
    {
       
        public string PictoRoom { get; set; }
        public string NameRoom { get; set; }

        private Color colorBehind=Color.Transparent;
        private Color textColor=Color.Black;
        public Color ColorBehind
        {
            get => colorBehind;
            set
            {
                colorBehind= value;
                OnPropertyChanged("ColorBehind");
            }
        }

        public Color TextColor
        {
            get => textColor;
            set
            {
                textColor = value;
                OnPropertyChanged("TextColor");
            }
        }
       
        

    }
}
