/*
 * Builds the En12830 export as a Newtonsoft JObject and serialises it into DataText once, at the
 * end of createJsonFile. The root holds the export date, time and file name. It also gets a
 * summary, calibration and datalogger object for each flag that is true, under keys from
 * JsonExportField. Measure and reading lists are written as objects keyed by their zero-based
 * position as a string, not as JSON arrays.
 */
using System;
using DeviceManagerMobileUi.Model;
using Newtonsoft.Json.Linq;

namespace DeviceManagerMobileUi.Ela.Export.En12830
{
    internal class ExportJsonEn12830 : ExportBase
    {
        private readonly bool calibData;
        private readonly ExportDataModel currentData;
        private readonly bool dataloggerData;
        private readonly bool summaryData;

        /// <summary>
        /// Constructing the object is the whole export; DataText is complete when the constructor
        /// returns.
        /// </summary>
        public ExportJsonEn12830(ExportDataModel data, bool datalogger, bool summary, bool calib)
        {
            currentData = data;
            dataloggerData = datalogger;
            summaryData = summary;
            calibData = calib;
            createJsonFile();
        }

        /// <summary>
        /// Every key comes from JsonExportField, so changing a constant there changes the exported
        /// JSON.
        /// </summary>
        private void createJsonFile()
        {
            var data = new JObject();
            data[JsonExportField.FIELD_EXPORT_DATE] = DateTime.Now.ToString("dd/MM/yyyy");
            data[JsonExportField.FIELD_EXPORT_TIME] = DateTime.Now.ToString("HH:mm:ss");
            data[JsonExportField.FIELD_EXPORT_FILE_NAME] = currentData.FileName;

            if (summaryData)
            {
                // Each section is added only when requested, so readers must treat the summary,
                // calibration and datalogger keys as optional.
                data[JsonExportField.KEY_SUMMARY] = buildGeneral();
            }

            if (calibData)
            {
                data[JsonExportField.KEY_CALIBRATION] = buildCalibration();
            }

            if (dataloggerData)
            {
                data[JsonExportField.KEY_DATALOGGER] = buildDatalogger();
            }

            // JObject.ToString() gives indented JSON; the assignment replaces DataText rather than
            // appending to it.
            DataText = data.ToString();
        }

        /// <summary>
        /// Holds the same ten fields as the CSV and text summaries, each converted to a JToken
        /// implicitly, so JSON value types follow the model property types.
        /// </summary>
        private JObject buildGeneral()
        {
            var data = new JObject();
            data[JsonExportField.FIELD_TAG_NAME] = currentData.TagName;
            data[JsonExportField.FIELD_FIRM] = currentData.Firmware;
            data[JsonExportField.FIELD_OPTFIRM] = currentData.OptFirm;
            data[JsonExportField.FIELD_HARD] = currentData.Hardware;
            data[JsonExportField.FIELD_PRODUCT] = currentData.Produit;
            data[JsonExportField.FIELD_LED] = currentData.LedOption;
            data[JsonExportField.FIELD_BUZZ] = currentData.BuzzOption;
            data[JsonExportField.FIELD_START_DATA] = currentData.StartDateReport;
            data[JsonExportField.FIELD_CALIB_STATE] = currentData.CalibrationState;
            data[JsonExportField.FIELD_COEFF] = currentData.Coeffs;

            return data;
        }

        private JObject buildCalibration()
        {
            var calib = new JObject();
            calib[JsonExportField.FIELD_CALIB_DATE] = currentData.DateEtalonReport;
            calib[JsonExportField.FIELD_NB] = currentData.NbMeasureEtalon;
            calib[JsonExportField.FIELD_VALUES] = buildCalibValues();
            return calib;
        }

        /// <summary>
        /// Each measure writes its target before its measured value, the reverse of the CSV column
        /// order. Example: two measures give keys "0" and "1"; an empty list gives an empty object.
        /// </summary>
        private JObject buildCalibValues()
        {
            var data = new JObject();
            var index = 0;
            foreach (var calibTargetMeasure in currentData.ListEtalonMeasures)
            {
                var tmp = new JObject();
                tmp[JsonExportField.FIELD_TARGET] = calibTargetMeasure.Target;
                tmp[JsonExportField.FIELD_MEASURED] = calibTargetMeasure.Measured;
                data[index.ToString()] = tmp;
                index++;
            }

            return data;
        }

        /// <summary>
        /// The MAC address sits beside the readings, which use the same FIELD_VALUES key as the
        /// calibration block.
        /// </summary>
        private JObject buildDatalogger()
        {
            var data = new JObject();
            data[JsonExportField.FIELD_DATA_MAC] = currentData.TagMacAdress;
            data[JsonExportField.FIELD_VALUES] = buildDataloggerValues();
            return data;
        }

        /// <summary>
        /// Each reading holds date, hour and gmt, plus its value under FIELD_VALUE, whose key is
        /// temperature.
        /// </summary>
        private JObject buildDataloggerValues()
        {
            var data = new JObject();
            var index = 0;
            foreach (var report in currentData.ListReportFull)
            {
                var tmp = new JObject();
                tmp[JsonExportField.FIELD_DATE] = report.Date;
                tmp[JsonExportField.FIELD_HOUR] = report.Hour;
                tmp[JsonExportField.FIELD_GMT] = report.Gmt;
                tmp[JsonExportField.FIELD_VALUE] = report.Value;
                // index only grows inside this loop, so keys run 0, 1, 2 in ListReportFull order.
                data[index.ToString()] = tmp;
                index++;
            }

            return data;
        }
    }
}
