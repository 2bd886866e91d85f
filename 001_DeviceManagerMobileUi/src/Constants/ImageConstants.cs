/*
 * Holds the image file names for three signal strength levels, the NFC icon and the Bluetooth icon
 * as static strings.
 */
namespace DeviceManagerMobileUi.Constants
{
    internal static class ImageConstants
    {
        public static string BLE_HIGH = "signal_high.png";
        public static string BLE_MEDIUM = "signal_medium.png";
        public static string BLE_LOW = "signal_low.png";
        public static string NFC = "nfc.png";
        public static string BLUETOOTH = "bluetooth.png";
    }
}
