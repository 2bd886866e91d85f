/*
 * Holds a Bluetooth tag shown in a list: its name, its TagNameHex text, a Guid identifier, signal
 * strength text, advertised value and colour. TagRssi, ValueAdv and TagColor raise PropertyChanged
 * when set, so bound rows refresh. TagName, TagNameHex and TagMac are plain properties and do not
 * notify.
 */
using System;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Model
{
    public class TagBluetooth : BindableObject
    {
        private string tagRssi;
        private string valueAdv;
        private Color tagColor;
        public string TagName { get; set; }
        public string TagNameHex { get; set; }
        public Guid TagMac { get; set; }

        public string TagRssi
        {
            get => tagRssi;
            set
            {
                tagRssi = value;
                OnPropertyChanged("TagRssi");
            }
        }

        public string ValueAdv
        {
            get => valueAdv;
            set
            {
                valueAdv = value;
                OnPropertyChanged("ValueAdv");
            }
        }

        public Color TagColor
        {
            get => tagColor;
            set
            {
                tagColor = value;
                OnPropertyChanged("TagColor");
            }
        }
    }
}
