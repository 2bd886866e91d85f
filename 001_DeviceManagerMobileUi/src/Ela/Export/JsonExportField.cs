/*
 * Holds the JSON key names used by the JSON exporters, so each exported key is spelled in one
 * place. The constants are plain strings, grouped by the part of the document they name. The
 * groups are export header, section keys, summary, calibration, per-reading datalogger fields,
 * sensor-specific fields and advertising fields. Changing a value changes that key wherever an
 * exporter writes it.
 */
namespace DeviceManagerMobileUi.Ela.Export
{
    public class JsonExportField
    {
        //HEADER
        public const string FIELD_EXPORT_DATE = "exportDate";
        public const string FIELD_EXPORT_TIME = "exportTime";
        public const string FIELD_EXPORT_FILE_NAME = "exportFileName";
        
        //KEY
        public const string KEY_SUMMARY = "summary";
        /// <summary>
        /// Section keys; each section object is present only when its export flag is true.
        /// </summary>
        public const string KEY_CALIBRATION = "calibration";
        public const string KEY_DATALOGGER = "datalogger";
        
        //SUMMARY
        public const string FIELD_TAG_NAME = "tagName";
        public const string FIELD_FIRM = "firmware";
        public const string FIELD_OPTFIRM = "optFirmware";
        public const string FIELD_HARD = "hardware";
        public const string FIELD_PRODUCT = "product";
        public const string FIELD_LED = "led";
        public const string FIELD_BUZZ = "buzzer";
        public const string FIELD_START_DATA = "dateStartDatalogger";
        public const string FIELD_CALIB_STATE = "calibrationState";
        public const string FIELD_COEFF = "coeff";
        
        //CALIBRATION
        public const string FIELD_CALIB_DATE = "dateCalibration";
        public const string FIELD_NB = "numberValuesCalibration";
        /// <summary>
        /// Shared key for lists: calibration measures and datalogger readings in the En12830
        /// export, and the reading list in the sensor export.
        /// </summary>
        public const string FIELD_VALUES = "values";
        public const string FIELD_TARGET = "target";
        public const string FIELD_MEASURED = "measured";
        
        //DATALOGGER
        public const string FIELD_DATA_MAC = "macAddress";
        //CALIBRATION - DATALOGGER
        public const string FIELD_DATE = "date";
        /// <summary>
        /// Together with date, these are the per-reading keys in the En12830 datalogger values.
        /// </summary>
        public const string FIELD_HOUR = "hour";
        public const string FIELD_GMT = "gmt";
        /// <summary>
        /// Key for the main reading value; the sensor JSON export also uses it for the temperature
        /// of T and RHT readings.
        /// </summary>
        public const string FIELD_VALUE = "temperature";
        
        //DATALOGGER SENSORS
        public const string FIELD_HUMI = "humidity";
        /// <summary>
        /// ExportJsonSensor uses this key for Value1 of MOV, MAG and DIGI IN readings.
        /// </summary>
        public const string FIELD_COUNTER = "counter";
        public const string FIELD_STATE = "state";
        public const string FIELD_X_AXIS = "axisX";
        public const string FIELD_Y_AXIS = "axisY";
        public const string FIELD_Z_AXIS = "axisZ";
        
        //DATALOGGER ADV
        public const string KEY_DAY = "day";
        /// <summary>
        /// ExportJsonSensor uses KEY_DAY and KEY_TIME for each reading's Day and Time.
        /// </summary>
        public const string KEY_TIME = "time";
        public const string KEY_RSSI = "rssi";
        public const string KEY_BATT = "battery";
    }
}
