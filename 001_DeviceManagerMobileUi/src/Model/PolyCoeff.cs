/*
 * Holds one polynomial coefficient with its number, decimal and exponent values and a validity
 * text. Only FinalValue raises PropertyChanged, so it is the one field a bound view refreshes when
 * it changes.
 */
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Model
{
    public class PolyCoeff : BindableObject
    {
        private string finalValue;
        public string CoefficienNo { get; set; }
        public double DecimalValue { get; set; }
        public double ExponentValue { get; set; }
        public string Validiy { get; set; }
        public string FinalValue
        {
            get => finalValue;
            set
            {
                finalValue = value;
                OnPropertyChanged("FinalValue");
            }
        }
    }
}
