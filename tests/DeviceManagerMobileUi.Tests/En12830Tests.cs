/*
 * Drives an EN 12830 datalogger tag over the scripted BLE link: the password summary, calibration
 * switch, log start and stop, calibration and full reports, and exports. Some tests post raw
 * answers as App "DataReceived" messages on the main looper, so the test picks exactly what the
 * page receives and when. Connect opens a session in an optional culture, connects to the tag and
 * hands the session to the caller, who must dispose it. T looks up the translated text for a key,
 * so assertions hold in any language. The last test calls DataloggerFactory's parsers directly.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Android.OS;
using DeviceManagerMobileUi.Ela;
using DeviceManagerMobileUi.MarkupExtension;
using Xamarin.Forms;
using Xunit;

namespace DeviceManagerMobileUi.Tests
{
    public class En12830Tests
    {
        /// <summary>
        /// A null culture leaves PhoneSession's default; the 2 s wait lets the connection end
        /// before the datalogger page is opened.
        /// </summary>
        private static PhoneSession Connect(string culture = null)
        {
            var s = new PhoneSession(culture);
            s.Run("ble Ble/en12830.json", "tap Scanner", "wait 1000", "tap P T EN 000401", "tap Connect", "wait 2000");
            return s;
        }

        private static string T(string key) => TranslateExtension.GetLangRessource(key);

        [Fact]
        public void PasswordSummaryCalibrationLoggingReportsAndExports()
        {
            using (var s = Connect("en-US"))
            {
                // A wrong password gets the bad-password popup, whose OK has to be tapped before
                // anything else.
                Assert.Contains(T("TxtBadPwd"), s.Run("tap Datalogger", "type EntryPassword 9999", "tap SendPassword", "wait 700"));
                var page = s.Run("tap OK", "tap Datalogger", "type EntryPassword 1234", "tap SendPassword", "wait 1500");
                // The coefficients are shown as "a x² + b x + c", and the start date keeps its
                // offset.
                foreach (var text in new[] { "0.0003x² + 1.0012x + -0.051", T("TxtCalibActive"), "10/12/2024 09:30:00 +01:00" })
                {
                    Assert.Contains(text, page);
                }
                // Calibration is active, so the button sends the password and option 0 to turn it
                // off, as the parseToBool checks at the end show.
                Assert.Contains("received SET_CALIB_EN 1234 0", s.Printed("tap SetCalib", "wait 300"));
                Assert.Contains(T("TxtSucessDesactive"), s.Run("screen"));
                Assert.Contains(T("TxtCalibInactive"), s.Run("tap OK"));
                // The button now offers the opposite, and a second tap turns calibration back on.
                Assert.Contains(T("TxtSucessActive"), s.Run("tap SetCalib", "wait 300"));
                // The picked date, time and zone are sent after the password as "dd/MM/yyyy
                // HH:mm:ss +zz:zz".
                Assert.Contains("received DATALOGGER_START 1234 20/12/2024 08:15:00 +02:00", s.Printed("tap OK", "tap StartDatalogger",
                    "pick StartDate 2024-12-20", "pick StartTime 08:15:00", "pick PickerTimeZone +02:00", "tap SendStart", "wait 1200"));
                Assert.Contains(T("TxtSucessDatalogStart"), s.Run("screen"));
                Assert.Contains(T("TxtSucessDatalogStop"), s.Run("tap OK", "tap StopDatalogger", "wait 300"));
                // A second stop gets the answer that the log is already stopped.
                Assert.Contains(T("TxtLogAlreadyStoped"), s.Run("tap OK", "tap StopDatalogger", "wait 300"));

                // The calibration report keeps its loading popup for three seconds; once closed, it no
                // longer takes the data of the full report opened next.
                Assert.Contains("popup: BleLoadingData", s.Run("tap OK", "tap ShowCalibReport", "wait 300"));
                // After the three seconds the calibration table replaces the popup.
                Assert.Contains("40.0 | 39.8", s.Run("wait 3000"));
                // The report is downloaded twice: the plain EN 12830 export keeps the last one only.
                s.Run("back", "tap ShowFullReport", "wait 500", "back", "tap ShowFullReport", "wait 500");
                // Raw rows keep the date, time, offset and value.
                Assert.Contains("10/12/2024 | 10:45:00 | +01:00 | 3.12", s.Run("tab Datalogger raw data"));
                Assert.Contains("08:15:00=3.22", s.Run("tab Datalogger chart"));
                Assert.Contains("D4:A1:00:04:01:01", s.Run("tab Resume"));
                // Exports raw.txt from the full report, then flips the EN 12830 switch and the
                // summary and calibration boxes for the exports that follow.
                s.Run("back", "type EntryFileName raw", "tap ExportData", "wait 500", "toggle SwitchEn12830", "toggle ChkSummary", "toggle ChkCalib");
                // The summary opened again: the closed one asks nothing more of the logger.
                s.Run("back", "tap Datalogger", "type EntryPassword 1234", "tap SendPassword", "wait 1500", "toggle SwitchEn12830", "toggle ChkSummary", "toggle ChkCalib");
                // Only one READ_REPORT_VAL reaches the logger for this export, which shows only
                // the open summary asks for it.
                Assert.Single(Regex.Matches(s.Printed("pick PickerFormat txt", "type EntryFileName en", "tap ExportData", "wait 500"), "received READ_REPORT_VAL"));
                // The csv and json exports reuse the name "en" and differ only by their extension.
                foreach (var format in new[] { "csv", "json" })
                {
                    s.Run("pick PickerFormat " + format, "type EntryFileName en", "tap ExportData", "wait 500");
                }
                var folder = s.Files;
                string Read(string name) => File.ReadAllText(Path.Combine(folder, name));
                Assert.Single(Regex.Matches(Read("raw.txt"), "DOWNLOAD_START"));
                // The raw export ends with DATA_END and a CRC line, with rows separated by a bare
                // '\n'.
                Assert.Contains("10/12/2024 10:45:00 +01:00 3.12\nDATA_END\nCRC:B71E", Read("raw.txt"));
                foreach (var text in new[] { "Coeff. Calibration : 0.0003x²", "|   39.8    |   40.0  |", "| 10/12/2024 | 08:15:00 | +01:00 | 3.2°C |" })
                {
                    Assert.Contains(text, Read("en.txt"));
                }
                // The csv holds both the calibration rows and the data rows, separated by ';'.
                Assert.Contains("20.1;20.0\n", Read("en.csv"));
                Assert.Contains("10/12/2024;10:45:00;+01:00;3.12\n", Read("en.csv"));
                // The json writes measured values, temperatures and the calibration date as
                // strings.
                Assert.Contains("\"measured\": \"-4.9\"", Read("en.json"));
                Assert.Contains("\"temperature\": \"3.60\"", Read("en.json"));
                Assert.Contains("\"dateCalibration\": \"09/12/24\"", Read("en.json"));
            }
        }

        [Fact]
        public void DataloggerPageRoutesEachAnswer()
        {
            using (var s = Connect())
            {
                s.Run("tap Datalogger", "type EntryPassword 1234", "tap SendPassword", "wait 1500");
                string Answer(string data)
                {
                    // The message is sent on the main looper, as the page expects; the 300 ms wait
                    // lets the page react before the screen is read.
                    Looper.MainLooper.Invoke(() => MessagingCenter.Send((App)Application.Current, "DataReceived", data));
                    return s.Run("wait 300");
                }
                // "DENIED" and "not" win over the command names; then SET... and DATALOGGER_S... are results.
                Assert.Contains(T("TxtBadPwd"), Answer("SET_CALIB_EN: 1 DENIED"));
                Assert.Contains(T("TxtLogAlreadyStoped"), Answer("DATALOGGER_STOP: Log not running"));
                Assert.Contains(T("TxtFailCalib"), Answer("SET_CALIB_EN: Error"));
                Assert.Contains(T("TxtFailDatalogger"), Answer("DATALOGGER_STOP: Error"));
                Assert.Contains(T("TxtSucessDatalogStart"), Answer("DATALOGGER_START: Success"));
                // Closes the success popup so the next answer's popup is the one shown.
                s.Run("tap OK");
                Assert.Contains(T("TxtDateStartNotLaunched"), Answer("READ_START_DATE: LOG OFF"));
                // The read chain: no coefficients, then the device answers the state, result and start date.
                var page = Answer("CALIB NO_COEF\r\n");
                Assert.Contains(T("DataloggerNoCoeff"), page);
                // Once the page reads NO_COEF, it goes on to ask the scripted device for the
                // state, result and start date, whose answers fill the rest of the page.
                Assert.Contains("10/12/2024 09:30:00 +01:00", page);
            }
        }

        [Fact]
        public void SlowLoggerAnswersAreTakenForTheirOwnCommand()
        {
            using (var s = new PhoneSession())
            {
                // Waits 2.5 s to connect, against the 2 s of the other tests.
                s.Run("ble Ble/en12830-slow.json", "tap Scanner", "wait 1000", "tap P T EN 000402", "tap Connect", "wait 2500");
                void Late(string data) => Looper.MainLooper.Invoke(() => MessagingCenter.Send((App)Application.Current, "DataReceived", data));
                // A reply to an earlier command is no answer to the password, which this logger never answers.
                s.Run("tap Datalogger");
                // Posted before the password is sent; the page must not take it as the answer to
                // the password.
                Late("READ_REPORT_RES: 1\r\n");
                // With no valid answer, the page ends on the connection error.
                Assert.Contains(T("TxtConnectionError"), s.Run("type EntryPassword 0000", "tap SendPassword", "wait 700"));
                // The summary keeps its loading popup until the read chain ends.
                Assert.Contains("popup: BleLoadingData", s.Run("tap OK", "tap Datalogger", "type EntryPassword 1234", "tap SendPassword", "wait 800"));
                // The extra wait lets the read chain end before the start page is opened.
                s.Run("wait 1200", "tap StartDatalogger");
                // A reply to another command arrives before SendStart, and the start must not take
                // it as its answer.
                Late("LED_ON: OK\r\n");
                Assert.Contains(T("TxtConnectionError"), s.Run("tap SendStart", "wait 1200"));
                // The export waits for the end of this logger's report, which comes in five notifications.
                s.Run("tap OK", "type EntryFileName slow", "tap ExportData", "wait 2500");
                // The report's row reaches slow.txt only if the export waited for all five
                // notifications.
                Assert.Contains("11/12/2024 09:00:00 +01:00 2.50", File.ReadAllText(Path.Combine(s.Files, "slow.txt")));
                // This logger has no calibration report, so after the loading time the page warns
                // instead of showing a table.
                Assert.Contains(T("WarningNoCalibReport"), s.Run("tap ShowCalibReport", "wait 3300"));
            }
        }

        [Fact]
        public void DataloggerFactoryReadsTheSummaryAnswers()
        {
            var f = DataloggerFactory.getInstance();
            // The coefficients may arrive in any order and are put back as "a x² + b x + c",
            // keeping "+ -0.051" as it is.
            Assert.Equal("0.0003x² + 1.0012x + -0.051", f.parseCoeff("CALIB COEFS : b=1.0012 c=-0.051 a=0.0003"));
            // The answer's trailing "\r\n" is accepted.
            Assert.Equal(T("TxtCalibActive"), f.parseCalibEn("READ_CALIB_EN: 1\r\n"));
            Assert.Equal(T("TxtCalibInactive"), f.parseCalibEn("READ_CALIB_EN: 0\r\n"));
            // The button offers the opposite of the state, and sends that option.
            Assert.Equal(" 0", f.parseToBool(f.getCalibAction("READ_CALIB_EN: 1")));
            Assert.Equal(" 1", f.parseToBool(f.getCalibAction("READ_CALIB_EN: 0")));
            // A date is passed through as it is, while "LOG OFF" becomes the translated
            // not-launched text.
            Assert.Equal("10/12/2024 09:30:00 +01:00", f.parseDateStart("READ_START_DATE: 10/12/2024 09:30:00 +01:00"));
            Assert.Equal(T("TxtDateStartNotLaunched"), f.parseDateStart("READ_START_DATE: LOG OFF"));
        }
    }
}
