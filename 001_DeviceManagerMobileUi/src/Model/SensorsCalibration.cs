/*
 * Holds target and measured temperature texts, with their labels, for a calibration row. Only
 * ValueTempNo raises PropertyChanged.
 */
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Model
{
    public class SensorsCalibration : BindableObject
    {
        public string TxtTempTarget { get; set; }
        public string ValueTempTarget { get; set; }
        public string TxtValueMeasured { get; set; }
        public string ValueTempMeasured { get; set; }
        /// <summary>
        /// This backing field is public, so writing to it directly skips the change notification
        /// that ValueTempNo's setter raises.
        /// </summary>
        public string valueTempNo;
        public string ValueTempNo
        {
            get => valueTempNo;
            set
            {
                valueTempNo = value;
                OnPropertyChanged("ValueTempNo");
            }
        }
    }
}
