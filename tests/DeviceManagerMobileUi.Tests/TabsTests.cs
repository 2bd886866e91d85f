/*
 * Drives a phone session with scripted commands and simulated NFC tag reads, then saves the tag as
 * JSON in the session's storage to check what was written. A write started from Tools > edit
 * raises an approach-tag popup and is followed by presenting the tag again.
 */
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DeviceManagerMobileUi.Tests
{
    public class TabsTests
    {
        /// <summary>
        /// Saves the current tag to the named file under the session storage and parses it; each
        /// call in a test uses a new name so an earlier save is not read back.
        /// </summary>
        private static JObject Saved(PhoneSession s, string name)
        {
            var path = Path.Combine(s.Storage, name);
            s.Run("nfc-save " + path);
            return JObject.Parse(File.ReadAllText(path));
        }

        [Fact]
        public void DataloggerTabWritesDateHourTargetsAndPolynomial()
        {
            using (var s = new PhoneSession())
            {
                Assert.Contains("Datalogger BLE security", s.Run("tap Configuration", "nfc Tags/ble.json"));
                s.Run("tab Datalogger", "pick \"Report date\" 2027-01-15", "pick \"Calibration time\" 08:30:00",
                    "tap Calibration points > {edit}", "tap {plus}", "tap {plus}",
                    "type \"No values available1\" 20", "type \"No values available1 > Actual sensor values\" 21",
                    "type \"No values available2\" 30", "type \"No values available2 > Actual sensor values\" 29", "back",
                    "tap Correction polynomial > {edit}", "tap {plus}", "tap {plus}",
                    "type \"Coefficient c\" 2", "type \"Coefficient c > Exponential\" 1",
                    "type \"Coefficient b\" 5", "type \"Coefficient b > Exponential\" 3", "back");
                Assert.Contains("popup: NfcApproachTag", s.Run("tap Tools > {edit}"));
                s.Run("nfc Tags/ble.json");
                var tag = Saved(s, "dl.json");
                // The date picked as 2027-01-15 comes back as day, month and four-digit year
                // digits: 15012027.
                Assert.Equal("15012027", (string)tag["datalogger"]["ReportDate"]);
                Assert.Equal("08:30:00", (string)tag["datalogger"]["CalibHour"]);
                Assert.Equal(2, (int)tag["datalogger"]["NbCalibVal"]);
                // Two points were added, yet each array holds three slots, the unused one left at
                // 0.
                Assert.Equal("[20,30,0]|[21,29,0]", tag["datalogger"]["TargetVal"].ToString(0) + "|" + tag["datalogger"]["MeasVal"].ToString(0));
                Assert.Equal("[2,5,0]|[1,3,0]", tag["calibration"]["PolyCoef"].ToString(0) + "|" + tag["calibration"]["PolyExpo"].ToString(0));
                // Reading a different tag afterwards must not show Datalogger on the first output
                // line.
                Assert.DoesNotContain("Datalogger", s.Run("nfc Tags/wirepas-v100.json").Split('\n')[0]);
            }
        }

        [Fact]
        public void BadDateOrPasswordWritesNothingAndAGoodPasswordIsWritten()
        {
            using (var s = new PhoneSession())
            {
                s.Run("tap Configuration", "nfc Tags/ble.json", "tab Datalogger", "pick \"Report date\" 1999-12-31");
                Assert.Contains("settings. You can read", s.Run("tap Tools > {edit}"));
                // A password typed as "a b" is refused when the write is attempted.
                s.Run("answer Ok", "tab BLE security", "type \"Bluetooth password\" a b");
                Assert.Contains("NFC readerBluetooth password", s.Run("tap Tools > {edit}"));
                s.Run("answer Ok", "nfc Tags/ble.json");
                // After both refused writes, the tag read again still reports version 3.0.0.
                Assert.Equal("3.0.0", (string)Saved(s, "same.json")["version"]);
                s.Run("type \"Bluetooth password\" Secret42", "tap Tools > {edit}", "nfc Tags/ble.json");
                Assert.Equal("Secret42", (string)Saved(s, "pwd.json")["security"]["PasswordBLE"]);
            }
        }
    }
}
