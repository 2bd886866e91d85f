/*
 * Writes a semicolon-separated export of sensor datalogger readings into DataText from the
 * constructor. After the export date, time and file name lines, buildTableDatalogger writes one
 * Day;Time row per reading with one, two or three value columns. It picks the columns from the
 * global DataHandler Format string, not from the ExportDataModel, so that shared setting must
 * describe the data passed in.
 */
using System;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Model;

namespace DeviceManagerMobileUi.Ela.Export.Sensors
{
    public class ExportCsvSensor : ExportBase
    {
        private readonly ExportDataModel currentData;

        public ExportCsvSensor(ExportDataModel data)
        {
            currentData = data;
            createCsvFile();
        }

        private void createCsvFile()
        {
            // Label;value pairs in the same layout as the En12830 CSV header, using the local
            // clock.
            DataText += "Export Date : ;" + DateTime.Now.ToString("dd/MM/yyyy") + "\n";
            DataText += "Export Hour : ;" + DateTime.Now.ToString("HH:mm:ss") + "\n";
            DataText += "Export File Name : ;" + currentData.FileName + "\n\n";
            DataText += buildTableDatalogger();
        }

        /// <summary>
        /// Format is compared with exact, case-sensitive equality against T, RHT, MOV, MAG, DIGI IN
        /// and ANG. Any other value leaves only "Day;Time;", with no line break and no rows.
        /// </summary>
        private string buildTableDatalogger()
        {
            var data = string.Empty;
            data += "Day;Time;";
            if (DataHandler.getInstance().Format.Equals("T"))
            {
                // T readings carry a single temperature, taken from Value1.
                data += "Temperature;\n";
                foreach (var report in currentData.ListReportFull)
                {
                    data += report.Day + ';' +
                            report.Time + ';' +
                            report.Value1 + "\n";
                }
            }
            else if (DataHandler.getInstance().Format.Equals("RHT"))
            {
                // Value1 is the temperature and Value2 the humidity.
                data += "Temperature;Humidity;\n";
                foreach (var report in currentData.ListReportFull)
                {
                    data += report.Day + ';' +
                            report.Time + ';' +
                            report.Value1 + ';' +
                            report.Value2 + "\n";
                }
            }
            else if (DataHandler.getInstance().Format.Equals("MOV") ||
                     DataHandler.getInstance().Format.Equals("MAG") ||
                     DataHandler.getInstance().Format.Equals("DIGI IN"))
            {
                // MOV, MAG and DIGI IN share one layout: Value1 as the counter and Value2 as the
                // state.
                data += "Counter;State;\n";
                foreach (var report in currentData.ListReportFull)
                {
                    data += report.Day + ';' +
                            report.Time + ';' +
                            report.Value1 + ';' +
                            report.Value2 + "\n";
                }
            }
            else if (DataHandler.getInstance().Format.Equals("ANG"))
            {
                // Value1 to Value3 fill the X, Y and Z axis columns.
                data += "Axis X;Axis Y;Axis Z;\n";
                foreach (var report in currentData.ListReportFull)
                {
                    data += report.Day + ';' +
                            report.Time + ';' +
                            report.Value1 + ';' +
                            report.Value2 + ';' +
                            report.Value3 + "\n";
                }
            }

            return data;
        }
    }
}
