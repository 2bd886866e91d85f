/*
 * Firmware version strings the app recognises, grouped by technology: single Wirepas versions, the
 * Quuppa list, the old and new Bluetooth datalogger lists and their subsets, plus the WP_101
 * format, class and role code lists. AppConfiguration builds its compatibility table from these
 * lists, and FIRM_EN12830 from NEW_FIRM_BLE.
 */
using System.Collections.Generic;

namespace DeviceManagerMobileUi.Constants
{
    public static class FirmEla
    {
        public static string WLE_V100 = "1.0.0";
        public static string WLE_V006 = "0.0.6";
        public static string WLE_V101 = "1.0.1";
        public static string WLE_V102 = "1.0.2";
        public static string WLE_V103 = "1.0.3";

        /* Quuppa x ACC*/
        public static List<string> QP_ACC_INT = new List<string>
        {
            "1.1.0"
        };

        public static List<object> WP_101_FORMAT = new List<object> { "ID", "T", "RHT", "DI", "DO", "AT", "MAG" };
        public static List<object> WP_101_CLASS = new List<object> { "F9", "FA", "FB", "FC", "FD", "FE", "FF" };
        public static List<object> WP_101_ROLE = new List<object> { "01", "02", "41", "42" };

        /// <summary>
        /// getFirmCompatible appends this list after BLE_DATALOGGER_OLD under the Bluetooth header,
        /// so the order of entries here is their order after the old versions in that table.
        /// </summary>
        public static List<string> BLE_DATALOGGER_NEW = new List<string>
        {
            "2.0.0",
            "2.1.0",
            "2.1.1",
            "2.1.2",
            "2.2.0",
            "3.0.0",
        };

        public static List<string> BLE_DATALOGGER_OLD = new List<string>
        {
            "0.0.7",
            "0.0.8",
            "0.0.9",
            "1.0.0",
        };

        /* BLE => 2.1.0 Firmwares */
        public static List<string> NEW_FIRM_BLE = new List<string>
        {
            "2.1.0",
            "2.1.1",
            "2.1.2",
            "2.2.0",
            "3.0.0"
        };

        public static List<string> BLE_ACC_INT = new List<string>
        {
            "2.2.0",
            "3.0.0"
        };
         }
}
