/*
 * Holds the fixed text used to lay out an export: the line and field separators, the titles of the
 * General, Summary, Calibration and Datalogger sections, and the labels for each section.
 */
namespace DeviceManagerMobileUi.Ela.Export
{
    public class ConstExport
    {
        /// <summary>
        /// Lines end in a bare newline and fields are separated by semicolons. Changing either one
        /// changes the layout of any text built with them.
        /// </summary>
        public const string CR_RETURN = "\n";
        public const string CSV_DELIM = ";";

        public const string HEADER_GENERAL = "General";
        public const string EXPORT_DATE = "Export Date : ";
        public const string EXPORT_HOUR = "Export Hour : ";
        public const string EXPORT_FILE = "Export File Name : ";

        public const string HEADER_SUMMARY = "Summary";
        /// <summary>
        /// Each label ends in " : ", and this label keeps two spaces between its words.
        /// </summary>
        public const string SUMMARY_TAG_NAME = "Tag  Name : ";
        public const string SUMMARY_FIRM = "Firmware : ";
        public const string SUMMARY_OPTFIRM = "Firmware Option : ";
        public const string SUMMARY_HARDWARE = "Hardware : ";
        public const string SUMMARY_PRODUCT = "Produit : ";
        public const string SUMMARY_LED = "LED Option : ";
        public const string SUMMARY_BUZZ = "BUZZ Option : ";
        public const string SUMMARY_START_DATALOG = "Start Date Datalogger : ";
        public const string SUMMARY_CALIB_STATE = "State Calibration : ";
        public const string SUMMARY_COEF = "Coeff. Calibration : ";


        public const string HEADER_CALIB = "Calibration";
        public const string CALIB_DATE = "Calibration Date : ";
        public const string CALIB_NB = "Calibration Measures : ";
        public const string CALIB_DATA = "Calibration Values : ";

        public const string HEADER_DATALOGGER = "Datalogger";
        public const string DATALOGGER_MAC = "Mac Address : ";
        public const string DATALOGGER_DATA = "Datalogger Values : ";
    }
}
