using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DeviceManagerMobileUi.Constants;

namespace DeviceManagerMobileUi.AppManager
{
    /// <summary>
    /// Edition switches and lists shared by the pages. App sets lang from the phone's culture:
    /// "fr-FR" for French phones, "en-US" for every other one.
    /// </summary>
    public static class AppConfiguration
    {
        public static bool IXVETIA_VERSION = false;

        public static string lang = "en-US";

        public static string DEFAULT_RENNETIX_FILTER = "RENNETIX";

        public static string DEFAULT_FILE_NAME = "Export_";

        public static List<string> EXPORT_FORMAT = new List<string> { "txt", "csv", "json" };

        public static List<string> EXPORT_FORMAT_EN12830 = new List<string> { "txt" };

        /// <summary>
        /// Index 0 keeps the file on the phone, index 1 sends it by e-mail.
        /// </summary>
        public static List<string> EXPORT_DEVICE_ANDROID = new List<string> { "Local storage", "E-mail" };

        public static List<string> FIRM_EN12830 = FirmEla.NEW_FIRM_BLE;

        public static string getAppVersion()
        {
            return "v" + typeof(AppConfiguration).GetTypeInfo().Assembly.GetName().Version.ToString(3);
        }

        /// <summary>
        /// Firmware versions this app can configure, grouped under the header of their technology.
        /// </summary>
        public static Dictionary<string, List<string>> getFirmCompatible()
        {
            return new Dictionary<string, List<string>>
            {
                { HeaderConstants.BLUETOOTH, FirmEla.BLE_DATALOGGER_OLD.Concat(FirmEla.BLE_DATALOGGER_NEW).ToList() },
                { HeaderConstants.QUUPPA, FirmEla.QP_ACC_INT },
                { HeaderConstants.WIREPAS, new List<string> { FirmEla.WLE_V006, FirmEla.WLE_V100, FirmEla.WLE_V101, FirmEla.WLE_V102, FirmEla.WLE_V103 } }
            };
        }
    }
}
