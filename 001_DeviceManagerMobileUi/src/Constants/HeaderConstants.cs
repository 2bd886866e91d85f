/*
 * Supplies section header labels. SENSOR, NETWORK and FUNCTION are properties that fetch their
 * translated text on every read, while the remaining names are fixed strings that are never
 * translated.
 */
using DeviceManagerMobileUi.MarkupExtension;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Constants
{
    public static class HeaderConstants
    {
        public static string SENSOR => TranslateExtension.GetLangRessource("HeaderSensor");
        public static string NETWORK => TranslateExtension.GetLangRessource("HeaderNetwork");
        public static string FUNCTION => TranslateExtension.GetLangRessource("HeaderFunction");
        /// <summary>
        /// These are plain assignable fields, not constants.
        /// </summary>
        public static string BLUETOOTH = "Bluetooth";
        public static string BEACON = "iBeacon";
        public static string EDDYSTONE = "Eddystone";
        public static string ELA = "JALNOTOR";
        public static string LORA = "LoRa";
        public static string QUUPPA = "Quuppa";
        public static string WIREPAS = "Wirepas";
    }
}
