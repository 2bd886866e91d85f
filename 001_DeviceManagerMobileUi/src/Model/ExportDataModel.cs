/*
 * Collects the text fields, the calibration target and measure pairs, the report rows and the file
 * name for one export. Both lists start empty, so rows can be added directly. Every other field
 * stays null until it is set.
 */
using System.Collections.Generic;

namespace DeviceManagerMobileUi.Model
{
    public class ExportDataModel
    {
        public string TagName { get; set; }
        public string TagMacAdress { get; set; }
        public string Firmware { get; set; }
        public string OptFirm { get; set; }
        public string Hardware { get; set; }
        public string Produit { get; set; }
        public string LedOption { get; set; }
        public string BuzzOption { get; set; }
        public string StartDateReport { get; set; }
        public string Coeffs { get; set; }
        public string CalibrationState { get; set; }
        public string StateReportCalibration { get; set; }
        public string DateEtalonReport { get; set; }
        public string NbMeasureEtalon { get; set; }

        public List<CalibTargetMeasure> ListEtalonMeasures { get; set; } = new List<CalibTargetMeasure>();
        public List<TableReport> ListReportFull { get; set; } = new List<TableReport>();
       
        public string FileName { get; set; }
    }
}
