// Stand-in for the maker's tag library (ElaTagClassLibrary, not served here): the security and datalogger
// parts of a BLE tag record, written by the Security and Datalogger tabs.
using System.Collections.Generic;

namespace ElaTagClassLibrary.ElaTags.Common.Configuration
{
    /// <summary>"security": {"PasswordBLE": "1234"}: password the tag asks before accepting BLE commands.</summary>
    public class Security
    {
        public string PasswordBLE;
    }

    /// <summary>
    /// "datalogger" of a firmware 2.x BLE record: calibration report (dates ddMMyyyy, hour HH:mm:ss,
    /// time zone "+01:00"), calibration points (TargetVal/MeasVal, NbCalibVal of them) and the correction
    /// polynomial (PolyCoef x 10^PolyExpo, NbPolyVal terms). Absent parts are null.
    /// </summary>
    public class Datalogger
    {
        public string ReportDate;
        public int? NbCalibVal;
        public List<object> TargetVal;
        public List<object> MeasVal;
        public int? EtalResult;
        public int? NbPolyVal;
        public List<object> PolyCoef;
        public List<object> PolyExpo;
        public int? CalibEN;
        public string CalibDate;
        public string CalibHour;
        public object CalibTZ;
    }
}

namespace ElaTagClassLibrary.ElaTags.Bluetooth.Configuration.V300
{
    using ElaTagClassLibrary.ElaTags.Common.Configuration;

    /// <summary>"datalogger" of a firmware 3.x BLE record: the calibration report only.</summary>
    public class DataLoggerV300
    {
        public string ReportDate;
        public int? NbCalibVal;
        public List<object> TargetVal;
        public List<object> MeasVal;
        public int? EtalResult;
        public string CalibDate;
        public string CalibHour;
        public object CalibTZ;
    }

    /// <summary>"calibration" of a firmware 3.x BLE record: the correction polynomial and its switch.</summary>
    public class Calibration
    {
        public int? CalibEN;
        public int? NbPolyVal;
        public List<object> PolyCoef;
        public List<object> PolyExpo;

        /// <summary>Takes the polynomial part of what the Datalogger tab filled in.</summary>
        public static explicit operator Calibration(Datalogger datalogger)
        {
            if (datalogger == null)
            {
                return null;
            }
            return new Calibration { CalibEN = datalogger.CalibEN, NbPolyVal = datalogger.NbPolyVal, PolyCoef = datalogger.PolyCoef, PolyExpo = datalogger.PolyExpo };
        }
    }
}
