/*
 * Renders sensor datalogger readings as text with banner lines and one ASCII table, all during
 * construction. createTxtFile writes a General banner with export date, time and file name. A
 * Datalogger banner and the table from buildTableDatalogger follow. The table layout comes from
 * the global DataHandler Format string, so that setting must describe the readings passed in.
 * Cells use fixed padding, so values of other widths shift the column bars.
 */
using System;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Model;

namespace DeviceManagerMobileUi.Ela.Export.Sensors
{
    public class ExportTextSensor : ExportBase
    {
        private readonly ExportDataModel currentData;

        public ExportTextSensor(ExportDataModel data)
        {
            currentData = data;
            createTxtFile();
        }

        private void createTxtFile()
        {
            // Assignment, not +=, so DataText always starts with this banner.
            DataText = buildHeader("General");
            DataText += "Export Date : " + DateTime.Now.ToString("dd/MM/yyyy") + "\n";
            DataText += "Export Hour : " + DateTime.Now.ToString("HH:mm:ss") + "\n";
            DataText += "Export File Name : " + currentData.FileName + "\n\n";

            // Print datalogger data
            DataText += buildHeader("Datalogger");
            DataText += buildTableDatalogger();
        }

        private string buildHeader(string name)
        {
            return "########## " + name + " ##########\n";
        }

        /// <summary>
        /// A Format other than T, RHT, MOV, MAG, DIGI IN or ANG gives an empty table, leaving only
        /// the banners and the header lines.
        /// </summary>
        private string buildTableDatalogger()
        {
            var data = string.Empty;
            if (DataHandler.getInstance().Format.Equals("T"))
            {
                data = "+------------------------------+\n" +
                       "|   Day   |     Time     |  Temp   |\n" +
                       "+------------------------------+\n";
                foreach (var report in currentData.ListReportFull)
                {
                    // Value1 gets °C appended as it is; unlike the En12830 text export, no
                    // character is removed first.
                    data += "|    " + report.Day + "    | " + report.Time + " | " + report.Value1 + "°C |\n";
                }

                // No newline after the closing border; the document ends here.
                data += "+------------------------------+";
            }
            else if (DataHandler.getInstance().Format.Equals("RHT"))
            {
                data = "+-------------------------------------+\n" +
                       "|   Day   |     Time     |  Temp   | Humi |\n" +
                       "+-------------------------------------+\n";
                foreach (var report in currentData.ListReportFull)
                {
                    // The temperature gets °C and Value2 a percent sign.
                    data += "|    " + report.Day + "    | " + report.Time + " | " + report.Value1 + "°C |  " +
                            report.Value2 + "% |\n";
                }

                data += "+-------------------------------------+";
            }
            else if (DataHandler.getInstance().Format.Equals("MOV") ||
                     DataHandler.getInstance().Format.Equals("MAG") ||
                     DataHandler.getInstance().Format.Equals("DIGI IN"))
            {
                data = "+--------------------------------------+\n" +
                       "|   Day   |     Time     |  Count  | State |\n" +
                       "+--------------------------------------+\n";
                foreach (var report in currentData.ListReportFull)
                {
                    // Value1 is shown as Count and Value2 as State, the same for MOV, MAG and DIGI
                    // IN.
                    data += "|    " + report.Day + "    | " + report.Time + " |   " + report.Value1 + "    |   " +
                            report.Value2 + "   |\n";
                }

                data += "+--------------------------------------+";
            }
            else if (DataHandler.getInstance().Format.Equals("ANG"))
            {
                data = "+-----------------------------------------------+\n" +
                       "|   Day   |     Time     | Axis X | Axis Y | Axis Z |\n" +
                       "+-----------------------------------------------+\n";
                foreach (var report in currentData.ListReportFull)
                {
                    // The three axis values, Value1 to Value3, are printed with no unit suffix.
                    data += "|    " + report.Day + "    | " + report.Time + " |   " + report.Value1 + "  |   " +
                            report.Value2 +
                            "  |   " + report.Value3 + "  |\n";
                }

                data += "+-----------------------------------------------+";
            }

            return data;
        }
    }
}
