/*
 * Keeps app-wide values in one shared object reached through getInstance, so screens and exporters
 * read and write the same fields, such as the export data whose TagName the advertising exports
 * put in their headers.
 */
using System.Collections.Generic;
using DeviceManagerMobileUi.Model;
using Plugin.BluetoothLE;

namespace DeviceManagerMobileUi.Controls
{
    public class DataHandler
    {
        private static DataHandler instance;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static DataHandler getInstance()
        {
            if (instance == null)
            {
                instance = new DataHandler();
            }
            return instance;
        }

        public string DataloggReport { get; set; } = string.Empty;
        public string HelpTitle { get; set; }
        public string PopupText { get; set; }
        public string FileName { get; set; } = string.Empty;
        public IGattCharacteristic UuidRx { get; set; }
        public IGattCharacteristic UuidTx { get; set; }
        public string DataloggerPassword { get; set; }
        public bool En12830 { get; set; }
        public List<string> FavTagList { get; set; } = new List<string>();

        public string Firmware { get; set; }
        public string Format { get; set; }

        public string FullRerport { get; set; }

        public ExportDataModel DataToExport { get; set; } = new ExportDataModel();
    }
}
