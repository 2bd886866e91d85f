/*
 * Renders the En12830 export as readable text with banner lines and ASCII tables, built in the
 * constructor into DataText. A General banner with export date, time and file name always comes
 * first. Then come Summary, Calibration and Datalogger sections, in that order, each only when its
 * flag is set. Table cells are joined with fixed padding, so values of other widths shift the
 * column bars away from the borders.
 */
using System;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Model;

namespace DeviceManagerMobileUi.Ela.Export.En12830
{
    internal class ExportTextEn12830 : ExportBase
    {
        private readonly bool calibData;
        private readonly ExportDataModel currentData;
        private readonly bool dataloggerData;
        private readonly bool summaryData;

        public ExportTextEn12830(ExportDataModel data, bool datalogger, bool summary, bool calib)
        {
            currentData = data;
            dataloggerData = datalogger;
            summaryData = summary;
            calibData = calib;
            createTxtFile();
        }

        private void createTxtFile()
        {
            // Plain assignment starts DataText afresh; every later line appends.
            DataText = buildHeader("General");
            DataText += "Export Date : " + DateTime.Now.ToString("dd/MM/yyyy") + "\n";
            DataText += "Export Hour : " + DateTime.Now.ToString("HH:mm:ss") + "\n";
            DataText += "Export File Name : " + currentData.FileName + "\n\n";

            // Print chosen export option
            if (summaryData)
            {
                DataText += buildHeader("Summary");
                DataText += "Tag  Name : " + currentData.TagName + "\n";
                DataText += "Firmware : " + currentData.Firmware + "\n";
                DataText += "Firmware Option : " + currentData.OptFirm + "\n";
                DataText += "Hardware : " + currentData.Hardware + "\n";
                DataText += "Produit : " + currentData.Produit + "\n";
                DataText += "LED Option : " + currentData.LedOption + "\n";
                DataText += "BUZZ Option : " + currentData.BuzzOption + "\n";
                DataText += "Start Date Datalogger : " + currentData.StartDateReport + "\n";
                DataText += "State Calibration : " + currentData.CalibrationState + "\n";
                // Unlike the CSV summary, no blank line follows the last field; the next banner
                // comes right after it.
                DataText += "Coeff. Calibration : " + currentData.Coeffs + "\n";
            }

            if (calibData)
            {
                DataText += buildHeader("Calibration");
                DataText += "Calibration Date : " + currentData.DateEtalonReport + "\n";
                DataText += "Calibration Measures : " + currentData.NbMeasureEtalon + "\n";
                DataText += "Calibration Values : \n";
                DataText += buildTable();
            }

            if (dataloggerData)
            {
                DataText += buildHeader("Datalogger");
                DataText += "Mac Address : " + currentData.TagMacAdress + "\n";
                DataText += "Datalogger Values : \n";
                DataText += buildTableDatalogger();
            }
        }

        /// <summary>
        /// Example: buildHeader("Summary") returns ten hash signs, a space, Summary, a space, ten
        /// hash signs and a newline.
        /// </summary>
        private string buildHeader(string name)
        {
            return "########## " + name + " ##########\n";
        }

        /// <summary>
        /// The closing border has no trailing newline, so it ends the document when the datalogger
        /// section is the last one written.
        /// </summary>
        private string buildTableDatalogger()
        {
            var data = "+------------------------------------------+\n" +
                       "|    Date    |   Hour   |   GMT  |  Value  |\n" +
                       "+------------------------------------------+\n";
            foreach (var report in currentData.ListReportFull)
            {
                // Drops the final character of Value and appends °C; a Value of 21.5X prints as
                // 21.5°C. An empty Value gives a length of -1, and Substring throws
                // ArgumentOutOfRangeException.
                data += "| " + report.Date + " | " + report.Hour + " | " + report.Gmt + " | " +
                        report.Value.Substring(0, report.Value.Length - 1) + "°C |\n";
            }

            data += "+------------------------------------------+";
            return data;
        }

        /// <summary>
        /// Each row is Measured then Target with the same fixed padding; unlike the datalogger
        /// table, this one ends with a newline.
        /// </summary>
        private string buildTable()
        {
            var data = "+-------------------+\n" +
                       "| Measured | Target |\n" +
                       "+-------------------+\n";
            foreach (var calibTargetMeasure in currentData.ListEtalonMeasures)
            {
                data += "|   " + calibTargetMeasure.Measured + "    |   " + calibTargetMeasure.Target +
                        "  |\n";
            }

            data += "+-------------------+\n";
            return data;
        }
    }
}
