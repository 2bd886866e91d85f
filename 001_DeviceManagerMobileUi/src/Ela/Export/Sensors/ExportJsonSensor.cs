/*
 * Serialises sensor datalogger readings to JSON in DataText when the object is built.
 * createJsonFile writes the export date, time and file name, then a values object from
 * buildTableDatalogger. That method reads the global DataHandler Format to decide which keys each
 * reading gets. Readings become objects keyed by their zero-based index as a string, and the
 * document is converted to text once, at the end.
 */
using System;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Model;
using Newtonsoft.Json.Linq;

namespace DeviceManagerMobileUi.Ela.Export.Sensors
{
    internal class ExportJsonSensor : ExportBase
    {
        private readonly ExportDataModel currentData;

        public ExportJsonSensor(ExportDataModel data)
        {
            currentData = data;
            createJsonFile();
        }

        private void createJsonFile()
        {
            var data = new JObject();
            data[JsonExportField.FIELD_EXPORT_DATE] = DateTime.Now.ToString("dd/MM/yyyy");
            data[JsonExportField.FIELD_EXPORT_TIME] = DateTime.Now.ToString("HH:mm:ss");
            data[JsonExportField.FIELD_EXPORT_FILE_NAME] = currentData.FileName;
            data[JsonExportField.FIELD_VALUES] = buildTableDatalogger();
            // Replaces DataText; ToString yields indented JSON.
            DataText = data.ToString();
        }

        /// <summary>
        /// Matching is exact and case-sensitive; a Format other than T, RHT, MOV, MAG, DIGI IN or
        /// ANG leaves values as an empty object.
        /// </summary>
        private JObject buildTableDatalogger()
        {
            var data = new JObject();
            var index = 0;
            // Example for T with two readings: values holds "0" and "1", each with day, time and
            // temperature taken from Value1.
            if (DataHandler.getInstance().Format.Equals("T"))
            {
                foreach (var report in currentData.ListReportFull)
                {
                    var tmp = new JObject();
                    tmp[JsonExportField.KEY_DAY] = report.Day;
                    tmp[JsonExportField.KEY_TIME] = report.Time;
                    tmp[JsonExportField.FIELD_VALUE] = report.Value1;

                    // index grows only inside the loop, so keys follow ListReportFull order.
                    data[index.ToString()] = tmp;
                    index++;
                }
            }
            else if (DataHandler.getInstance().Format.Equals("RHT"))
            {
                foreach (var report in currentData.ListReportFull)
                {
                    var tmp = new JObject();
                    tmp[JsonExportField.KEY_DAY] = report.Day;
                    tmp[JsonExportField.KEY_TIME] = report.Time;
                    tmp[JsonExportField.FIELD_VALUE] = report.Value1;
                    // Value2 is the humidity; the temperature stays under FIELD_VALUE, as it does
                    // for T.
                    tmp[JsonExportField.FIELD_HUMI] = report.Value2;
                    data[index.ToString()] = tmp;
                    index++;
                }
            }
            else if (DataHandler.getInstance().Format.Equals("MOV") ||
                     DataHandler.getInstance().Format.Equals("MAG") ||
                     DataHandler.getInstance().Format.Equals("DIGI IN"))
            {
                foreach (var report in currentData.ListReportFull)
                {
                    var tmp = new JObject();
                    tmp[JsonExportField.KEY_DAY] = report.Day;
                    tmp[JsonExportField.KEY_TIME] = report.Time;
                    tmp[JsonExportField.FIELD_COUNTER] = report.Value1;
                    tmp[JsonExportField.FIELD_CALIB_STATE] = report.Value2;
                    data[index.ToString()] = tmp;
                    index++;
                }
            }
            else if (DataHandler.getInstance().Format.Equals("ANG"))
            {
                foreach (var report in currentData.ListReportFull)
                {
                    var tmp = new JObject();
                    tmp[JsonExportField.KEY_DAY] = report.Day;
                    tmp[JsonExportField.KEY_TIME] = report.Time;
                    // Value1 to Value3 map to axisX, axisY and axisZ.
                    tmp[JsonExportField.FIELD_X_AXIS] = report.Value1;
                    tmp[JsonExportField.FIELD_Y_AXIS] = report.Value2;
                    tmp[JsonExportField.FIELD_Z_AXIS] = report.Value3;

                    data[index.ToString()] = tmp;
                    index++;
                }
            }

            return data;
        }
    }
}
