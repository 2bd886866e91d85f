// Stand-in for the maker's BLE command table (ElaTagClassLibrary / JalnotorTagClassLibrary, not served here),
// written from its callers: the command texts the app writes on the UART TX characteristic and the keys by
// which it routes the answers it gets on RX.
//
// The app tests every answer with string.Contains in fixed orders (BluetoothPageViewModel.OnDataReceived:
// FW, HW, HW options, production, current format, format list, "volt"; DataloggerPageViewModel.OnDataReceived:
// "DENIED", "not", "SET"/"DATALOGGER_S", then SET_CALIB_EN, DATALOGGER_START, DATALOGGER_STOP, NO_COEF, COEFS,
// READ_CALIB_EN, READ_REPORT_RES, READ_START_DATE). No key below is a substring of another, so an answer
// carries exactly one key. The answers a tag gives, as the callers parse them:
//   DIAG_FIRMWARE   -> "FW_INFO:VERSION: 2.1.0:<option text>"      (SetFwInfo: version = chars 1..5 of field 2)
//   DIAG_HARDWARE   -> "HW_INFO:VERSION:1.3.0:<product>"           (SetHwInfo: first 5 chars of field 2)
//   DIAG_OPTIONS    -> "HW_OPTIONS:LED-BUZZ:FOUND:FOUND"           (SetHwOpt: 5 chars; "NONE " = absent)
//   DIAG_FORMATS    -> chunk "FORMAT_CURRENT: \"T\"", then chunk "FORMAT_LIST\r\n-\"T\"\r\n-\"RHT\""
//   DIAG_PRODUCTION -> "PROD_INFO:SN-CMD:<serial>:<order number>"
//   READ_VOLTAGE    -> "Battery voltage in mV:3012" (the app reads the digits at 22..25)
//   LOG_UART (new firmware) / READ_DATA <pwd> -> new report: "---DOWNLOAD_START---", "Firmware:version:x.y.z",
//                      "Mac <address>", "Name:<name>", "Unit:<unit>", "Start date: dd/MM/yyyy HH:mm:ss +hh:mm",
//                      "DATA_START", rows "date hour gmt value", "DATA_END", "CRC:<hex>", "---DOWNLOAD_END---"
//   LOG_READ (old firmware) -> "<type>LOG:", "DATA_START", rows "<day>d<time>:<value>", "END_OF_DATA"
//   READ_CALIB_COEF <pwd> -> "CALIB COEFS : b=<b> c=<c> a=<a>" (14-char prefix) or "CALIB NO_COEF"
//   READ_CALIB_EN <pwd>   -> "READ_CALIB_EN: 1|0";  READ_REPORT_RES <pwd> -> "READ_REPORT_RES: 1|0"
//   READ_START_DATE <pwd> -> "READ_START_DATE: <date>" (date from char 17) or "READ_START_DATE: LOG OFF"
//   SET_CALIB_EN <pwd> 1|0 -> "SET_CALIB_EN: 1|0 Success";  DATALOGGER_START <pwd> <date> <time> <gmt>,
//   DATALOGGER_STOP <pwd> -> "DATALOGGER_START: Success" / "DATALOGGER_STOP: Success"
//   READ_REPORT_VAL <pwd> -> chunk "Calibration date: dd/MM/yy:<n>", then n chunks "Target <i>: tt.t: mm.m"
//   any command with a wrong password -> "DENIED"
namespace ElaTagClassLibrary.ElaTags.Bluetooth.Commands.BleConnected
{
    public static class ElaBleAvailableCommand
    {
        // Diagnostic chain run after a connection (firmware -> hardware -> options -> formats), battery.
        public const string COMMAND_TAG_DIAG_FW_ID_CMD = "DIAG_FIRMWARE";
        public const string COMMAND_TAG_DIAG_HW_ID_CMD = "DIAG_HARDWARE";
        public const string COMMAND_TAG_DIAG_HW_CMD = "DIAG_OPTIONS";
        public const string COMMAND_TAG_DIAG_FORMATS_CMD = "DIAG_FORMATS";
        public const string COMMAND_TAG_DIAG_PROD_CMD = "DIAG_PRODUCTION";
        public const string COMMAND_VOLTAGE_STR = "READ_VOLTAGE";

        // Keys of the diagnostic answers, in the order BluetoothPageViewModel tests them.
        public const string KEY_DIAG_FW_INFO = "FW_INFO";
        public const string KEY_DIAG_HW_INFO = "HW_INFO";
        public const string KEY_DIAG_HW_DATA = "HW_OPTIONS";
        public const string KEY_DIAG_PROD_CMD = "PROD_INFO";
        public const string KEY_DIAG_FORMAT_CURR = "FORMAT_CURRENT";
        public const string KEY_DIAG_FORMAT_LINE_JUMP = "FORMAT_LIST";

        // Standalone datalogger: new firmware dumps its log on the UART, older firmware answers the log read.
        public const string COMMAND_LOG_UART_STR = "LOG_UART";
        public const string COMMAND_DATA_LOGGER_GET = "LOG_READ";

        // EN 12830 datalogger: each command is followed by " <password>" and its options.
        public const string READ_CALIB_COEF_STR = "READ_CALIB_COEF";
        public const string KEY_EN_COEFF = "COEFS";
        public const string KEY_EN_NO_COEFF = "NO_COEF";
        public const string READ_CALIB_EN_STR = "READ_CALIB_EN";
        public const string READ_REPORT_RES_STR = "READ_REPORT_RES";
        public const string READ_START_DATE_STR = "READ_START_DATE";
        public const string SET_CALIB_EN_STR = "SET_CALIB_EN";
        public const string DATALOGGER_START_STR = "DATALOGGER_START";
        public const string DATALOGGER_STOP_STR = "DATALOGGER_STOP";
        public const string READ_DATA_STR = "READ_DATA";
        public const string READ_REPORT_VAL_STR = "READ_REPORT_VAL";
    }
}
