/*
 * Picks the exporter for a requested format and returns its result. The first exportData overload
 * returns an exporter object whose DataText the caller reads. That exporter is a prebuilt report,
 * an En12830 exporter or a sensor exporter, chosen from the flags and the shared DataHandler
 * state. The second overload handles advertising reports: it writes the result to a file and
 * returns the file name.
 */
using System.Collections.ObjectModel;
using DeviceManagerMobileUi.Ela.Export.Advertising;
using DeviceManagerMobileUi.Ela.Export.En12830;
using DeviceManagerMobileUi.Ela.Export.Sensors;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Utils;

namespace DeviceManagerMobileUi.Ela.Export
{
    public class ExportFactory
    {
        private static ExportFactory instance;

        /// <summary>
        /// Creates the single instance on the first call and returns that same object afterwards.
        /// </summary>
        public static ExportFactory getInstance()
        {
            if (instance == null)
            {
                instance = new ExportFactory();
            }

            return instance;
        }

        /// <summary>
        /// exportType.ToString() is matched case-sensitively against txt, csv and json; any other
        /// value returns null. A null exportType throws NullReferenceException, unless
        /// en12830Format has already returned.
        /// </summary>
        public ExportBase exportData(ExportDataModel data, object exportType, bool datalogger, bool summary = false,
            bool calib = false, bool en12830Format = false)
        {
            if (en12830Format)
            {
                // Ignores data and the other flags and wraps DataHandler's DataloggReport as it
                // is.
                return new ExportBase
                {
                    DataText = Controls.DataHandler.getInstance().DataloggReport
                };
            }

            // The global En12830 setting alone decides whether summary and calib are used; the
            // sensor exporters take only data.
            if (Controls.DataHandler.getInstance().En12830)
            {
                switch (exportType.ToString())
                {
                    case "txt":
                        return new ExportTextEn12830(data, datalogger, summary, calib);
                    case "csv":
                        return new ExportCsvEn12830(data, datalogger, summary, calib);
                    case "json":
                        return new ExportJsonEn12830(data, datalogger, summary, calib);
                    default:
                        return null;
                }
            }

            switch (exportType.ToString())
            {
                case "txt":
                    return new ExportTextSensor(data);
                case "csv":
                    return new ExportCsvSensor(data);
                case "json":
                    return new ExportJsonSensor(data);
                default:
                    return null;
            }
        }

        /// <summary>
        /// An unknown type returns an empty string and writes no file.
        /// </summary>
        public string exportData(string type, ObservableCollection<TableReport> data)
        {
            ExportBase exportData = null;

            switch (type)
            {
                case "csv":
                    exportData = new ExportAdvCsv(data);
                    break;
                case "json":
                    exportData = new ExportAdvJson(data);
                    break;
                case "txt":
                    exportData = new ExportAdvTxt(data);
                    break;
            }

            if (exportData == null) return string.Empty;
            // The name is DEFAULT_FILE_NAME, then the TagName of DataHandler's DataToExport, not
            // of data, then an underscore and the date as ddMMyyyy, then a dot and the type.
            var fileName = AppManager.AppConfiguration.DEFAULT_FILE_NAME +
                           Controls.DataHandler.getInstance().DataToExport.TagName
                           + System.DateTime.Now.ToString("_ddMMyyyy") + "." + type;
            FileTools.WriteFile(fileName, exportData.DataText);
            return fileName;
        }
    }
}
