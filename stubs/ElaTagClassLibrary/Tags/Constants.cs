// Stand-in for the maker's tag library (ElaTagClassLibrary, not served here): parameter keys of each tag
// type. A key names a row of the localization table (Localization/ParameterTexts.cs); keys with the same
// meaning on several tag types share one text.
namespace ElaTagClassLibrary.ElaTags.Bluetooth
{
    public static class TagBleConstants
    {
        public const string KEY_TAG_BLE_NAME = "ble_name";
        public const string KEY_TAG_BLE_ENABLE = "enable";
        public const string KEY_TAG_BLE_POWER = "power";
        public const string KEY_TAG_BLE_FORMAT = "ble_format";
        public const string KEY_TAG_BLE_ADVERTISING = "ble_advertising";
        public const string KEY_TAG_BLE_UUID = "ble_uuid";
        public const string KEY_TAG_BLE_MAJOR = "ble_major";
        public const string KEY_TAG_BLE_MINOR = "ble_minor";
        public const string KEY_TAG_BLE_NID = "ble_nid";
        public const string KEY_TAG_BLE_BID = "ble_bid";
        public const string KEY_TAG_BLE_LOG_ENABLE = "ble_log_enable";
        public const string KEY_TAG_BLE_LOG_REC = "ble_log_rec";
        public const string KEY_TAG_BLE_ACC_THRES = "acc_threshold";
        public const string KEY_TAG_BLE_MAG_LAT = "mag_latency";
        public const string KEY_TAG_BLE_MOV_LAT = "mov_latency";
        public const string KEY_TAG_BLE_MAN_DATA = "ble_man_data";
        public const string KEY_TAG_BLE_MAN_ID = "ble_man_id";
        public const string KEY_TAG_BLE_BATT_VOLTAGE_SR = "ble_batt_voltage";
        public const string KEY_TAG_BLE_EVT_REC = "ble_evt_rec";
        public const string KEY_TAG_BLE_IT_FR = "ble_evt_frames";
        public const string KEY_TAG_BLE_PIR_LVL = "ble_pir_level";
        public const string KEY_TAG_BLE_SECURITY = "ble_password";
        /// <summary>Key of the value first shown in the password entry (empty text).</summary>
        public const string CONST_VAL_BLE_SECURITY_PWD = "ble_password_default";

        public const string KEY_TAG_BLE_DL_REPORT_DATE = "dl_report_date";
        public const string KEY_TAG_BLE_DL_TARGET_MEASURED_TEMP_VALUE = "dl_calib_points";
        public const string KEY_TAG_BLE_DL_CALIB_RESULT = "dl_calib_result";
        public const string KEY_TAG_BLE_DL_CALIB_ENABLE = "dl_calib_enable";
        public const string KEY_TAG_BLE_DL_REPORT_DATE_CAL = "dl_calib_date";
        public const string KEY_TAG_BLE_DL_REPORT_DATE_HOUR = "dl_calib_hour";
        public const string KEY_TAG_BLE_DL_REPORT_DATE_GMT = "dl_calib_tz";
        public const string KEY_TAG_BLE_DL_POLY_EXPO_COEFF = "dl_poly";
        /// <summary>Time zone first selected in the Datalogger tab (a value of its list, not a key).</summary>
        public const string CONST_VAL_BLE_DL_GMT = "+00:00";

        /// <summary>Name of a parameter in the phone's language (any tag type's key).</summary>
        public static string getLocalizedParameterName(string key)
        {
            return ElaTagLibLocalization.getInstance().getName(key);
        }

        public static string getLocalizedParameterDescription(string key)
        {
            return ElaTagLibLocalization.getInstance().getDescription(key);
        }

        public static string getLocalizedParameterConstraints(string key)
        {
            return ElaTagLibLocalization.getInstance().getConstraints(key);
        }
    }
}

namespace ElaTagClassLibrary.ElaTags.Lora
{
    public static class TagLoraConstants
    {
        public const string KEY_TAG_LORA_NAME = "lora_name";
        public const string KEY_TAG_LORA_EN = "enable";
        public const string KEY_TAG_LORA_POWER = "power";
        public const string KEY_TAG_LORA_CLASS = "lora_class";
        public const string KEY_TAG_LORA_DRMODE = "lora_dr_mode";
        public const string KEY_TAG_LORA_ACK = "lora_ack";
        public const string KEY_TAG_LORA_DEVEUI = "lora_deveui";
        public const string KEY_TAG_LORA_APPEUI = "lora_appeui";
        public const string KEY_TAG_LORA_APPKEY = "lora_appkey";
        public const string KEY_TAG_LORA_SENSORS = "lora_sensors";
        public const string KEY_TAG_LORA_STD_PERIOD = "lora_std_period";
        public const string KEY_TAG_LORA_MOTION_PERIOD = "lora_motion_period";
        public const string KEY_TAG_LORA_ACC_THRESH = "lora_acc_threshold";
    }
}

namespace ElaTagClassLibrary.ElaTags.Quuppa
{
    public static class TagQpConstants
    {
        public const string KEY_TAG_QP_NAME = "qp_name";
        public const string KEY_TAG_QP_ENABLE = "enable";
        public const string KEY_TAG_QP_MAC_ADD = "qp_mac";
        public const string KEY_TAG_QP_ACC_EN = "qp_acc_enable";
        public const string KEY_TAG_QP_ACC_TH = "acc_threshold";
        public const string KEY_TAG_QP_STORAGE_LS = "qp_storage_light";
        public const string KEY_TAG_QP_MOV_LAT = "mov_latency";
    }
}

namespace ElaTagClassLibrary.ElaTags.Wirepas
{
    /// <summary>
    /// The _110 keys are the 2.0 record's names for the same settings, hence the same texts. The old
    /// (firmware 0.0.6) beacon interval shares its key with the new one: the 0.0.6 page shows the row
    /// under the new key and reads it back under the old one.
    /// </summary>
    public static class TagWleConstants
    {
        public const string KEY_TAG_WP_ENABLE = "enable";
        public const string KEY_TAG_WP_ENABLE_110 = "enable";
        public const string KEY_TAG_WP_PMIN = "wp_pmin";
        public const string KEY_TAG_WP_PMAX = "wp_pmax";
        public const string KEY_TAG_WP_V100_THRESHOLD = "wp_threshold";
        public const string KEY_TAG_WP_THRESHOLD = "wp_threshold";
        public const string KEY_TAG_WP_FORMAT = "wp_format";
        public const string KEY_TAG_WP_FORMAT_110 = "wp_format";
        public const string KEY_TAG_WP_ENABLE_RTLS = "wp_rtls";
        public const string KEY_TAG_WP_ENABLE_RTLS_V101 = "wp_rtls";
        public const string KEY_TAG_WP_PERIOD = "wp_period";
        public const string KEY_TAG_WP_ID = "wp_id";
        public const string KEY_TAG_WP_ID_110 = "wp_id";
        public const string KEY_TAG_WP_ADDRESS = "wp_network";
        public const string KEY_TAG_WP_ADDRESS_110 = "wp_network";
        public const string KEY_TAG_WP_CHANNEL = "wp_channel";
        public const string KEY_TAG_WP_CHANNEL_110 = "wp_channel";
        public const string KEY_TAG_WP_CLASS_100 = "wp_class";
        public const string KEY_TAG_WP_CLASS_110 = "wp_class";
        public const string KEY_TAG_WP_MODE = "wp_mode";
        public const string KEY_TAG_WP_ROLE_V100 = "wp_role";
        public const string KEY_TAG_WP_ROLE_V110 = "wp_role";
        public const string KEY_TAG_WP_ROLE_OLD = "wp_role_old";
        public const string KEY_TAG_WP_NODE_ROLE_FLAG = "wp_role_flag";
        public const string KEY_TAG_WP_BLE_ENABLE_STATE = "wp_ble_state";
        public const string KEY_TAG_WP_BLE_NAME = "ble_name";
        public const string KEY_TAG_WP_BLE_EMIT_PERIOD = "wp_ble_period";
        public const string KEY_TAG_WP_BLE_EMIT_PERIOD_OLD = "wp_ble_period";
        public const string KEY_TAG_WP_BLE_POWER = "power";
    }
}
