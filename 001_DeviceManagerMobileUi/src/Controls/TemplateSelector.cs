/*
 * Chooses which of the configured data templates renders a Parameter in a list. It tests the
 * Parameter's properties in a fixed order, returns the template for the first match, and falls
 * back to CustomSwitch when nothing matches.
 */
using System;
using DeviceManagerMobileUi.Model;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Controls
{
    public class TemplateSelector : DataTemplateSelector
    {
        public DataTemplate CustomHeader { get; set; }
        public DataTemplate CustomText { get; set; }
        public DataTemplate CustomEntry { get; set; }
        public DataTemplate CustomSwitch { get; set; }
        public DataTemplate CustomPicker { get; set; }
        public DataTemplate CustomSensor { get; set; }
        public DataTemplate CustomDate { get; set; }
        public DataTemplate CustomTempCalib { get; set; }
        public DataTemplate CustomPolyExpo { get; set; }
        public DataTemplate CustomHour { get; set; }

        /// <summary>
        /// Order matters: a Parameter with both KeyboardType and Header set gets CustomEntry,
        /// because the KeyboardType test comes first, so moving a test changes which template such
        /// items get.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            try
            {
                Parameter param = (Parameter)item;
                if (param.KeyboardType != null)
                {
                    return CustomEntry;
                }
                if (param.PropertieValueRead != null)
                {
                    return CustomText;
                }
                if (param.PropertieSensors != null)
                {
                    return CustomSensor;
                }
                if (param.ItemSource != null)
                {
                    return CustomPicker;
                }
                if (param.Header != null)
                {
                    return CustomHeader;
                }
                // DateFormat must equal one of these two strings exactly; any other format falls
                // through to the later tests.
                if (param.DateFormat == "ddMMyyyy")
                {
                    return CustomDate;
                }
                if (param.DateFormat == "HH:mm:ss")
                {
                    return CustomHour;
                }
                if(param.PropertieCalibSensor != null)
                {
                    return CustomTempCalib;
                }
                if(param.PropertieExpoPoly != null)
                {
                    return CustomPolyExpo;
                }
                return CustomSwitch;
            }
            catch (Exception)
            {
                // An item that is not a Parameter fails the cast, and a null item fails at the
                // first property read; in either case no template is returned.
                return null;
            }
        }
    }
}
