/*
 * Writes a semicolon-separated En12830 export of one ExportDataModel into DataText, entirely from
 * the constructor. Each key/value line is a label cell and a value cell split by a semicolon. The
 * export date, time and file name always come first. Then come the summary, calibration and
 * datalogger sections, in that fixed order, each only when its flag is true.
 */
using System;
using DeviceManagerMobileUi.Model;

namespace DeviceManagerMobileUi.Ela.Export.En12830
{
    internal class ExportCsvEn12830 : ExportBase
    {
        private readonly bool calibData;
        private readonly ExportDataModel currentData;
        private readonly bool dataloggerData;
        private readonly bool summaryData;

        /// <summary>
        /// The three flags only select sections; with all three false the output is just the three
        /// export header lines.
        /// </summary>
        public ExportCsvEn12830(ExportDataModel data, bool datalogger, bool summary, bool calib)
        {
            currentData = data;
            dataloggerData = datalogger;
            summaryData = summary;
            calibData = calib;
            createCsvFile();
        }

        private void createCsvFile()
        {
            // Local clock time, as day/month/four-digit year here and a 24-hour time on the next
            // line.
            DataText += "Export Date : ;" + DateTime.Now.ToString("dd/MM/yyyy") + "\n";
            DataText += "Export Hour : ;" + DateTime.Now.ToString("HH:mm:ss") + "\n";
            DataText += "Export File Name : ;" + currentData.FileName + "\n\n";

            if (summaryData)
            {
                // Summary fields end with an extra blank line, separating them from the following
                // section.
                DataText += "Tag  Name : ;" + currentData.TagName + "\n";
                DataText += "Firmware : ;" + currentData.Firmware + "\n";
                DataText += "Firmware Option : ;" + currentData.OptFirm + "\n";
                DataText += "Hardware : ;" + currentData.Hardware + "\n";
                DataText += "Produit : ;" + currentData.Produit + "\n";
                DataText += "LED Option : ;" + currentData.LedOption + "\n";
                DataText += "BUZZ Option : ;" + currentData.BuzzOption + "\n";
                DataText += "Start Date Datalogger : ;" + currentData.StartDateReport + "\n";
                DataText += "State Calibration : ;" + currentData.CalibrationState + "\n";
                DataText += "Coeff. Calibration : ;" + currentData.Coeffs + "\n\n";
            }

            if (calibData)
            {
                DataText += "Calibration Date : ;" + currentData.DateEtalonReport + "\n";
                DataText += "Calibration Measures : ;" + currentData.NbMeasureEtalon + "\n";
                // This is a label line only; the measure rows that follow come from buildTable.
                DataText += "Calibration Values : \n";
                DataText += buildTable();
            }

            if (dataloggerData)
            {
                DataText += "Mac Address : ;" + currentData.TagMacAdress + "\n";
                DataText += "Datalogger Values : \n";
                DataText += buildTableDatalogger();
            }
        }

        /// <summary>
        /// Writes one row per calibration measure, measured value first and target second, then a
        /// blank line. With no measures it returns just that blank line.
        /// </summary>
        private string buildTable()
        {
            var data = string.Empty;
            foreach (var calibTargetMeasure in currentData.ListEtalonMeasures)
            {
                data += calibTargetMeasure.Measured + ';' +
                        calibTargetMeasure.Target + "\n";
            }

            data += "\n";
            return data;
        }

        /// <summary>
        /// Unlike buildTable, it adds its own column header row and no trailing blank line. An
        /// empty ListReportFull gives only the header row.
        /// </summary>
        private string buildTableDatalogger()
        {
            var data = string.Empty;
            data += "Date;Hour;GMT;Temperature\n";
            foreach (var report in currentData.ListReportFull)
            {
                data += report.Date + ';' +
                        report.Hour + ';' +
                        report.Gmt + ';' + report.Value +
                        "\n";
            }


            return data;
        }
    }
}
