/*
 * Holds a sensor image name and an advertised value for binding. Each setter raises
 * PropertyChanged with the property's name, so that string must match the property name.
 */
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Model
{
    public class AdvertisingData : BindableObject
    {
        private string sensorImage;
        private string valueAdv;

        public string SensorImage
        {
            get => sensorImage;
            set
            {
                sensorImage = value;
                OnPropertyChanged("SensorImage");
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

    }
}
