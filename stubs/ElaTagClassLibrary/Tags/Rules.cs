// Stand-in for the maker's tag library (ElaTagClassLibrary, not served here): the validators (match...)
// of the tag parameters. Each accepts what its constraint text in Localization/ParameterTexts.cs says.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ElaTagClassLibrary.Bluetooth;

namespace ElaTagClassLibrary.Bluetooth
{
    /// <summary>Limits of the Bluetooth parameters, used by the rules.</summary>
    public static class BleLimits
    {
        public const int NAME_MAX_LENGTH = 15;
        public const double ADVERTISING_MIN_MS = 20;
        public const double ADVERTISING_MAX_MS = 10240;
        public const int LOG_PERIOD_MIN_S = 1;
        public const int LOG_PERIOD_MAX_S = 65535;
        public const int ACC_THRESHOLD_MIN_MG = 16;
        public const int ACC_THRESHOLD_MAX_MG = 16000;
        public const int EVENT_FRAMES_MAX = 255;
        public const int PASSWORD_MIN_LENGTH = 4;
        public const int PASSWORD_MAX_LENGTH = 16;
        public const int CALIBRATION_MIN_C = -100;
        public const int CALIBRATION_MAX_C = 200;
        public const int MAX_POINTS = 3;
    }
}

namespace ElaTagClassLibrary.ElaTags.Common
{
    /// <summary>Text checks shared by the rules. Numbers are read with '.' as decimal separator.</summary>
    internal static class RuleCheck
    {
        public static bool Hex(string s, int digits) => s != null && s.Length == digits && s.All(Uri.IsHexDigit);

        public static bool Printable(string s, int min, int max) => s != null && s.Length >= min && s.Length <= max && s.All(c => c >= 0x20 && c <= 0x7E);

        public static bool IntText(string s, long min, long max) =>
            s != null && Regex.IsMatch(s, @"^-?\d{1,10}$") && long.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long v) && v >= min && v <= max;

        public static bool Range(double v, double min, double max) => !double.IsNaN(v) && v >= min && v <= max;

        public static bool Whole(double v, double min, double max) => Range(v, min, max) && v == Math.Floor(v);

        public static bool OneOf(object value, params string[] allowed) =>
            value != null && allowed.Contains(value.ToString().Trim(), StringComparer.OrdinalIgnoreCase);

        /// <summary>"[a/b/c];[d/e/f]": 1 to 3 whole numbers in [min, max] on each side, as many on both.</summary>
        public static bool PairedLists(string s, long min, long max)
        {
            if (s == null)
            {
                return false;
            }
            Match m = Regex.Match(s, @"^\[(-?\d+(?:/-?\d+)*)\];\[(-?\d+(?:/-?\d+)*)\]$");
            if (!m.Success)
            {
                return false;
            }
            string[] left = m.Groups[1].Value.Split('/');
            string[] right = m.Groups[2].Value.Split('/');
            return left.Length == right.Length && left.Length <= BleLimits.MAX_POINTS
                && left.Concat(right).All(x => IntText(x, min, max));
        }
    }
}

namespace ElaTagClassLibrary.ElaTags.Bluetooth.Rules
{
    using ElaTagClassLibrary.ElaTags.Common;

    public static class TagBluetoothRules
    {
        /// <summary>1 to 15 printable ASCII characters.</summary>
        public static bool matchName(object name) => RuleCheck.Printable(name as string, 1, BleLimits.NAME_MAX_LENGTH);

        /// <summary>20 to 10240 ms unless other bounds are given.</summary>
        public static bool matchBluetoothAdvertising(double value, double? min = null, double? max = null) =>
            RuleCheck.Range(value, min ?? BleLimits.ADVERTISING_MIN_MS, max ?? BleLimits.ADVERTISING_MAX_MS);

        /// <summary>32 hexadecimal digits, dashes allowed.</summary>
        public static bool matchiBeaconUUID(string uuid) => uuid != null && RuleCheck.Hex(uuid.Replace("-", ""), 32);

        public static bool matchiBeaconMajor(string major) => major != null && Regex.IsMatch(major, @"^\d{1,5}$") && RuleCheck.IntText(major, 0, 65535);

        public static bool matchiBeaconMinor(string minor) => matchiBeaconMajor(minor);

        public static bool matchEddyNID(string nid) => RuleCheck.Hex(nid, 20);

        public static bool matchEddyBID(string bid) => RuleCheck.Hex(bid, 12);

        public static bool matchDataLoggerRec(int seconds) => seconds >= BleLimits.LOG_PERIOD_MIN_S && seconds <= BleLimits.LOG_PERIOD_MAX_S;

        /// <summary>Recent firmware: whole number of mg, 16 to 16000.</summary>
        public static bool matchAccelerationThreshold(int milliG) => milliG >= BleLimits.ACC_THRESHOLD_MIN_MG && milliG <= BleLimits.ACC_THRESHOLD_MAX_MG;

        /// <summary>Older firmware: g with up to 3 decimals, 0.016 to 16.</summary>
        public static bool matchAccelerationThreshold(string g) =>
            g != null && Regex.IsMatch(g, @"^\d{1,2}(\.\d{1,3})?$")
            && RuleCheck.Range(double.Parse(g, CultureInfo.InvariantCulture), BleLimits.ACC_THRESHOLD_MIN_MG / 1000.0, BleLimits.ACC_THRESHOLD_MAX_MG / 1000.0);

        /// <summary>4 hexadecimal digits.</summary>
        public static bool matchManufacturerID(string id) => RuleCheck.Hex(id, 4);

        public static bool matchEventPeriod(double ms) => RuleCheck.Range(ms, BleLimits.ADVERTISING_MIN_MS, BleLimits.ADVERTISING_MAX_MS);

        public static bool matchNumberItFrame(double frames) => RuleCheck.Whole(frames, 1, BleLimits.EVENT_FRAMES_MAX);

        /// <summary>4 to 16 letters or digits.</summary>
        public static bool matchBluetoothPassword(string password) =>
            password != null && password.Length >= BleLimits.PASSWORD_MIN_LENGTH && password.Length <= BleLimits.PASSWORD_MAX_LENGTH
            && password.All(c => c < 128 && char.IsLetterOrDigit(c));

        /// <summary>A real date of the years 2000 to 2099, written ddMMyyyy.</summary>
        public static bool matchDataloggerDate(string date) =>
            date != null && DateTime.TryParseExact(date, "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day)
            && day.Year >= 2000 && day.Year <= 2099;

        /// <summary>HH:mm:ss on the 24-hour clock.</summary>
        public static bool matchDataloggerHour(string hour) => hour != null && Regex.IsMatch(hour, @"^([01]\d|2[0-3]):[0-5]\d:[0-5]\d$");

        /// <summary>"[t1/t2/t3];[m1/m2/m3]": 1 to 3 points, whole °C from -100 to 200.</summary>
        public static bool matchDataloggerCalibrationValues(string values) => RuleCheck.PairedLists(values, BleLimits.CALIBRATION_MIN_C, BleLimits.CALIBRATION_MAX_C);

        /// <summary>"[d1/d2/d3];[e1/e2/e3]": 1 to 3 coefficients, whole numbers.</summary>
        public static bool matchDataloggerPolynomialValues(string values) => RuleCheck.PairedLists(values, int.MinValue, int.MaxValue);
    }
}

namespace ElaTagClassLibrary.ElaTags.Quuppa
{
    using ElaTagClassLibrary.ElaTags.Bluetooth.Rules;
    using ElaTagClassLibrary.ElaTags.Common;

    public static class TagQpRules
    {
        public static bool matchTagName(string name) => RuleCheck.Printable(name, 1, BleLimits.NAME_MAX_LENGTH);

        /// <summary>Firmware 1.1.0: whole number of mg.</summary>
        public static bool matchAccThreshold110(int milliG) => TagBluetoothRules.matchAccelerationThreshold(milliG);

        /// <summary>Older firmware: g with up to 3 decimals.</summary>
        public static bool matchAccThreshold(string g) => TagBluetoothRules.matchAccelerationThreshold(g);
    }
}

namespace ElaTagClassLibrary.ElaTags.Lora
{
    using ElaTagClassLibrary.ElaTags.Common;

    public static class TagLoraRules
    {
        public static bool matchLoraName(string name) => name != null && Regex.IsMatch(name, @"^[A-Za-z0-9_-]{1,16}$");

        /// <summary>Firmware 2.0.5 keeps 8 characters.</summary>
        public static bool matchLoraName105(string name) => name != null && Regex.IsMatch(name, @"^[A-Za-z0-9_-]{1,8}$");

        public static bool matchLoraAPPEUI(string appEui) => RuleCheck.Hex(appEui, 16);

        public static bool matchLoraAPPKEY(string appKey) => RuleCheck.Hex(appKey, 32);

        public static bool matchLoraStdPeriod(int seconds) => seconds >= 60 && seconds <= 86400;

        public static bool matchLoraMotionPeriod(int seconds) => seconds >= 60 && seconds <= 86400;

        public static bool matchLoraAccThresh(string milliG) => RuleCheck.IntText(milliG, 16, 16000);
    }
}

namespace ElaTagClassLibrary.ElaTags.Wirepas
{
    using ElaTagClassLibrary.ElaTags.Common;

    public static class TagWleRules
    {
        public static bool matchEnablePmin(int seconds, int? min = null, int? max = null) => seconds >= (min ?? 1) && seconds <= (max ?? 3600);

        public static bool matchEnablePmax(int seconds, int? min = null, int? max = null) => seconds >= (min ?? 1) && seconds <= (max ?? 86400);

        /// <summary>A number from 0 to 100, '.' as decimal separator.</summary>
        public static bool matchThresold(string threshold) =>
            threshold != null && Regex.IsMatch(threshold, @"^\d{1,3}(\.\d+)?$") && double.Parse(threshold, CultureInfo.InvariantCulture) <= 100;

        public static bool matchTagNameId(string id) => RuleCheck.IntText(id, 1, int.MaxValue);

        public static bool matchTagNameId_110(int id) => id >= 1;

        public static bool matchWirepasAddress(string address) => RuleCheck.IntText(address, 1, 16777214);

        public static bool matchWirepasAddress110(int address) => address >= 1 && address <= 16777214;

        public static bool matchTagChannel(string channel) => RuleCheck.IntText(channel, 1, 40);

        public static bool matchWirepasChannel110(int channel) => channel >= 1 && channel <= 40;

        /// <summary>Hexadecimal F8 to FF (the firmware 1.0.0 page turns the typed number into hexadecimal first).</summary>
        public static bool matchTagClass(object nodeClass) => RuleCheck.OneOf(nodeClass, "F8", "F9", "FA", "FB", "FC", "FD", "FE", "FF");

        public static bool matchTagMode(int mode) => mode >= 0 && mode <= 3;

        public static bool matchTagRole(object role) => RuleCheck.OneOf(role, "01", "02", "41", "42");

        public static bool matchTagRoleOld(int role) => role >= 1 && role <= 3;

        public static bool matchTagNodeRoleFlag(string flags) => RuleCheck.OneOf(flags, "00", "40", "80", "C0");

        public static bool matchEnablePeriod(int seconds) => seconds >= 1 && seconds <= 3600;

        public static bool matchWirepasBleEmitPeriod(int ms, int? min = null, int? max = null) => ms >= (min ?? 100) && ms <= (max ?? 10000);

        public static bool matchWirepasBleEmitPeriodOld(int ms) => matchWirepasBleEmitPeriod(ms);
    }
}
