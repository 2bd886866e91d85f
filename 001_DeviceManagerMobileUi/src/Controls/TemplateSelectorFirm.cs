/*
 * Renders a FirmParam with the text template when it has a FirmVersion and with the header
 * template otherwise; any other item type makes the cast throw.
 */
using DeviceManagerMobileUi.Model;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Controls
{
    public class TemplateSelectorFirm : DataTemplateSelector
    {
        public DataTemplate CustomHeader { get; set; }
        public DataTemplate CustomText { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (((FirmParam)item).FirmVersion != null)
            {
                return CustomText;
            }
            return CustomHeader;
        }
    }
}
